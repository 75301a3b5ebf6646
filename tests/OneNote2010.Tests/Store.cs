/*
 * Gives each test its own temporary folder holding a notebooks XML file, a 120 by 80 PNG and a
 * settings path. It points a process-wide environment variable at that file, and since every store
 * shares that variable, the assembly attribute turns off parallel tests. Notebook "Work" holds
 * section Notes with page {P1}, whose body each test supplies, a section group with Deep and its
 * page Old, and an Unfiled Notes section. Select reloads the file on each call, so it sees
 * whatever the code under test wrote.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Microsoft.Office.Interop.OneNote;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OneNote2010.Tests
{
    /// <summary>
    /// A fresh stand-in notebooks file, settings folder and 120x80 image for each test. The image's
    /// name holds an ampersand, which the page XML must escape.
    /// </summary>
    public partial class Store
    {
        public const string Ns = "http://schemas.microsoft.com/office/onenote/2010/onenote";
        /// <summary>
        /// A new GUID per instance keeps stores from sharing a folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "onenote-tests", Guid.NewGuid().ToString());

        /// <summary>
        /// The viewed attribute goes on the notebook, section {S1} and page {P1} alike.
        /// </summary>
        public Store(string selectedPageBody, string viewed = " isCurrentlyViewed=\"true\"")
        {
            Directory.CreateDirectory(_dir);
            File = Path.Combine(_dir, "notebooks.xml");
            System.IO.File.WriteAllText(File,
                "<one:Notebooks xmlns:one=\"" + Ns + "\"><one:Notebook name=\"Work\" nickname=\"Work\" ID=\"{NB}\"" + viewed + ">" +
                "<one:Section name=\"Notes\" ID=\"{S1}\"" + viewed + "><one:Page ID=\"{P1}\" name=\"Today\"" + viewed + ">" + selectedPageBody + "</one:Page></one:Section>" +
                "<one:SectionGroup name=\"Group\" ID=\"{G1}\"><one:Section name=\"Deep\" ID=\"{S2}\"><one:Page ID=\"{P2}\" name=\"Old\"><one:Title><one:OE><one:T>Old</one:T></one:OE></one:Title></one:Page></one:Section></one:SectionGroup>" +
                "</one:Notebook><one:UnfiledNotes><one:Section name=\"Unfiled Notes\" ID=\"{U1}\" /></one:UnfiledNotes></one:Notebooks>");
            // Set only after the file exists; the most recently built store is the one the code
            // under test reads.
            Environment.SetEnvironmentVariable(ApplicationClass.NotebooksFileVariable, File);
            Image = Path.Combine(_dir, "R&D capture.png");
            using (var bitmap = new Bitmap(120, 80))
            {
                bitmap.Save(Image);
            }
            // Only the path is set; tests that write settings create the folder themselves.
            SettingsDirectory = Path.Combine(_dir, "settings");
        }

        public string File { get; }
        public string Image { get; }
        public string SettingsDirectory { get; }

        public XmlNodeList Select(string xpath)
        {
            var doc = new XmlDocument();
            doc.Load(File);
            // The "one" prefix must be bound to Ns, or XPath queries that use one: fail.
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("one", Ns);
            return doc.SelectNodes(xpath, ns);
        }
    }
}
