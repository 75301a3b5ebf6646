// Stand-in for the note application's COM interop (Microsoft.Office.Interop.OneNote): the application
// is a host program that can't run here and its interop is not served. Only what OneNoteCommon/OneNoteAPI
// calls. The notebooks live in the XML file that the ONENOTE_NOTEBOOKS environment variable names
// (Notebooks > Notebook > SectionGroup/Section > Page, each page holding its content), so every
// ApplicationClass sees the same data. Unknown IDs throw with the application's hex error code.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace Microsoft.Office.Interop.OneNote
{
    /// <summary>
    /// These enums hold only the members the code here uses; the library's enums have more.
    /// </summary>
    public enum HierarchyScope { hsPages }

    public enum XMLSchema { xs2010 }

    public enum PageInfo { piBinaryDataSelection }

    public interface Application
    {
        void GetHierarchy(string startNodeId, HierarchyScope scope, out string xml, XMLSchema schema);
        void GetPageContent(string pageId, out string xml, PageInfo pageInfo, XMLSchema schema);
        void UpdatePageContent(string xml, DateTime expectedLastModified, XMLSchema schema);
        void CreateNewPage(string sectionId, out string pageId);
        void NavigateTo(string id, string objectId = "", bool newWindow = false);
        void DeleteHierarchy(string id);
    }

    public class ApplicationClass : Application
    {
        public const string NotebooksFileVariable = "ONENOTE_NOTEBOOKS";
        private const string Ns = "http://schemas.microsoft.com/office/onenote/2010/onenote";
        private const uint PageDoesNotExist = 0x80042005, SectionDoesNotExist = 0x80042004, ObjectDoesNotExist = 0x80042014;

        private readonly string _file = Environment.GetEnvironmentVariable(NotebooksFileVariable);
        private readonly XmlDocument _doc = new XmlDocument();
        private readonly XmlNamespaceManager _ns;

        public ApplicationClass()
        {
            _ns = new XmlNamespaceManager(_doc.NameTable);
            _ns.AddNamespace("one", Ns);
        }

        /// <summary>
        /// This stub ignores startNodeId and scope and always returns every notebook, with each
        /// page emptied. The real GetHierarchy starts at the given node and goes only as deep as
        /// the scope.
        /// </summary>
        public void GetHierarchy(string startNodeId, HierarchyScope scope, out string xml, XMLSchema schema)
        {
            Load();
            foreach (XmlElement page in Elements(_doc.DocumentElement).Where(e => e.LocalName == "Page"))
            {
                page.IsEmpty = true;
            }
            xml = _doc.OuterXml;
        }

        public void GetPageContent(string pageId, out string xml, PageInfo pageInfo, XMLSchema schema)
        {
            Load();
            xml = Find(_doc.DocumentElement, "ID", pageId, "Page", PageDoesNotExist).OuterXml;
        }

        /// <summary>
        /// Replaces the stored page with the given one, names it after its title and gives each new
        /// image an objectID.
        /// </summary>
        public void UpdatePageContent(string xml, DateTime expectedLastModified, XMLSchema schema)
        {
            // The stub ignores expectedLastModified. The real call refuses the update when the
            // page changed after that time.
            Load();
            var update = new XmlDocument();
            update.LoadXml(xml);
            var stored = Find(_doc.DocumentElement, "ID", update.DocumentElement.GetAttribute("ID"), "Page", PageDoesNotExist);
            var page = (XmlElement)_doc.ImportNode(update.DocumentElement, true);
            var title = page.SelectSingleNode("one:Title/one:OE/one:T", _ns);
            if (title != null)
            {
                page.SetAttribute("name", title.InnerText);
            }
            foreach (XmlElement image in Elements(page).Where(e => e.LocalName == "Image" && !e.HasAttribute("objectID")))
            {
                image.SetAttribute("objectID", NewId());
            }
            stored.ParentNode.ReplaceChild(page, stored);
            _doc.Save(_file);
        }

        public void CreateNewPage(string sectionId, out string pageId)
        {
            Load();
            var section = Find(_doc.DocumentElement, "ID", sectionId, "Section", SectionDoesNotExist);
            pageId = NewId();
            var page = _doc.CreateElement("one", "Page", Ns);
            page.SetAttribute("ID", pageId);
            page.SetAttribute("name", "");
            section.AppendChild(page).InnerXml = "<one:Title><one:OE><one:T><![CDATA[]]></one:T></one:OE></one:Title>";
            _doc.Save(_file);
        }

        /// <summary>
        /// Makes the object's page, section, group and notebook the currently viewed ones.
        /// </summary>
        public void NavigateTo(string id, string objectId = "", bool newWindow = false)
        {
            // This stub only marks the target and its ancestors as currently viewed in the file.
            // The real NavigateTo shows the object in the application's window.
            Load();
            var target = Find(_doc.DocumentElement, "ID", id, null, ObjectDoesNotExist);
            if (!string.IsNullOrEmpty(objectId))
            {
                Find(target, "objectID", objectId, null, ObjectDoesNotExist);
            }
            foreach (XmlElement viewed in Elements(_doc.DocumentElement).Where(e => e.HasAttribute("isCurrentlyViewed")))
            {
                viewed.RemoveAttribute("isCurrentlyViewed");
            }
            for (var node = target; node != _doc.DocumentElement; node = (XmlElement)node.ParentNode)
            {
                node.SetAttribute("isCurrentlyViewed", "true");
            }
            _doc.Save(_file);
        }

        public void DeleteHierarchy(string id)
        {
            Load();
            var node = Find(_doc.DocumentElement, "ID", id, null, ObjectDoesNotExist);
            node.ParentNode.RemoveChild(node);
            _doc.Save(_file);
        }

        private void Load()
        {
            _doc.Load(_file);
        }

        private static string NewId()
        {
            return "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
        }

        private static System.Collections.Generic.IEnumerable<XmlElement> Elements(XmlElement root)
        {
            return root.GetElementsByTagName("*").Cast<XmlElement>().ToList();
        }

        private static XmlElement Find(XmlElement root, string attribute, string value, string localName, uint errorCode)
        {
            var found = Elements(root).FirstOrDefault(e => e.GetAttribute(attribute) == value &&
                                                            (localName == null || e.LocalName == localName));
            if (string.IsNullOrEmpty(value) || found == null)
            {
                throw new COMException("Exception from HRESULT: 0x" + errorCode.ToString("X8"), unchecked((int)errorCode));
            }
            return found;
        }
    }
}
