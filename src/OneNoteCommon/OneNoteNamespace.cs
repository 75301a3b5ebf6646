/*
 * Holds the XML namespace URI that hierarchy parsing binds to the "one" prefix.
 */
using System.Xml.XPath;

namespace OneNoteCommon
{
    public static class OneNoteNamespace
    {
        public static string NameSpace { get; set; }
    }
}
