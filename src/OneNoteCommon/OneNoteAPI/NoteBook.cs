/*
 * Parses the XML of one OneNote Notebook element into its attributes and its lists of sections and
 * section groups. It builds a Section or SectionGroup from each child's outer XML, so the whole
 * subtree is parsed on construction. The Application passed in is kept so that deleting an item
 * also deletes it in OneNote. GetSelectedSection searches direct sections first, then section
 * groups.
 */
using System.Collections.Generic;
using System.Xml;
using Microsoft.Office.Interop.OneNote;

namespace OneNoteCommon.OneNoteAPI
{
    public class NoteBook
    {
        private readonly Application _oneNoteXmlApi;
        public List<Section> Sections { get; set; }
        public List<SectionGroup> SectionGroups { get; set; }
        public string Xml { get; set; }
        public string Id { get; set; }
        public bool Selected { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string NickName { get; set; }

        /// <summary>
        /// Leaves the lists and the application null. API uses such an instance only as a
        /// placeholder passed by ref to GetSelectedNotebook.
        /// </summary>
        public NoteBook()
        {
        }

        public NoteBook(string xml, Application oneNoteApi)
        {
            
            Sections = new List<Section>();
            SectionGroups = new List<SectionGroup>();
            _oneNoteXmlApi = oneNoteApi;
            Xml = xml;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(Xml);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
      
            // The XPath needs the "one" prefix bound to OneNoteNamespace.NameSpace, so that must
            // be set first. If the root is not a one:Notebook in that namespace, xmlNode is null
            // and the attribute loop throws.
            nsmgr.AddNamespace("one", OneNoteNamespace.NameSpace);
            XmlNode xmlNode = xmlDocument.SelectSingleNode(@"/one:Notebook", nsmgr);
            Selected = false;

            // Get the attributes
            foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
            {
                switch (xmlAttribute.Name)
                {
                    case "name":
                        Name = xmlAttribute.Value;
                        break;
                    case "nickname":
                        NickName = xmlAttribute.Value;
                        break;
                    case "ID":
                        Id = xmlAttribute.Value;
                        break;
                    case "path":
                        Path = xmlAttribute.Value;
                        break;
                    // The mere presence of isCurrentlyViewed marks the notebook selected, whatever
                    // its value.
                    case "isCurrentlyViewed":
                        Selected = true;
                        break;
                }
            }

            // Get the subsections.
            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                // LocalName ignores the prefix. Child elements other than Section and SectionGroup
                // are skipped.
                if (childNode.LocalName == "Section")
                {
                    Sections.Add(new Section(childNode.OuterXml, oneNoteApi));
                }
                else if (childNode.LocalName == "SectionGroup")
                {
                    SectionGroups.Add(new SectionGroup(childNode.OuterXml, oneNoteApi));
                }
            }
        }

        public bool DeleteSection(ref Section sect)
        {
            // An item not in this notebook's own list, including one inside a section group,
            // returns false and OneNote is not touched.
            bool found = Sections.Remove(sect);
            if (found)
            {
                _oneNoteXmlApi.DeleteHierarchy(sect.Id);
            }

            return found;
        }

        public bool DeleteSectionGroup(ref SectionGroup sectGroup)
        {
            bool found = SectionGroups.Remove(sectGroup);
            if (found)
            {
                _oneNoteXmlApi.DeleteHierarchy(sectGroup.Id);
            }

            return found;
        }

        /// <summary>
        /// Get the selected section section.
        /// </summary>
        public bool GetSelectedSection(ref Section retSect)
        {
            // The first selected direct section wins, and groups are searched only after all
            // direct sections. On false, retSect is left unchanged.
            foreach (Section sect in Sections)
            {
                if (sect.Selected)
                {
                    retSect = sect;
                    return true;
                }
            }

            foreach (SectionGroup sectionGroup in SectionGroups)
            {
                if (sectionGroup.GetSelectedSection(ref retSect))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
