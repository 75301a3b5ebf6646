using System.Collections.Generic;
using Microsoft.Office.Interop.OneNote;
using Application = Microsoft.Office.Interop.OneNote.Application;

namespace OneNoteCommon.OneNoteAPI
{
	/// <summary>
	/// Reads a section group recursively. Nested groups are built for each child SectionGroup
	/// element at any depth.
	/// </summary>
	public class SectionGroup
	{
		private readonly Application _oneNoteXmlApi;

		public List<Section> Sections { get; set; }
		public List<SectionGroup> SectionGroups { get; set; }
		public string Id { get; set; }
		public string Xml { get; set; }
		public bool Selected { get; set; }
		public string Name { get; set; }

		public SectionGroup(string xml, Application oneNoteApi)
		{
			Sections = new List<Section>();
			SectionGroups = new List<SectionGroup>();
			_oneNoteXmlApi = oneNoteApi;

			Xml = xml;
			var doc = new System.Xml.XmlDocument();
			doc.LoadXml(Xml);

			var ns = new System.Xml.XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("one", OneNoteNamespace.NameSpace);
			// The root must be one:SectionGroup. Other roots make sectionGroup null and throw.
			var sectionGroup = doc.SelectSingleNode("/one:SectionGroup", ns);
			Selected = false;

			foreach (System.Xml.XmlAttribute value in sectionGroup.Attributes)
			{
				switch (value.Name)
				{
					case "name":
						Name = value.Value;
						break;
					case "ID":
						Id = value.Value;
						break;
					case "isCurrentlyViewed":
						Selected = true;
						break;
				}
			}

			// Only direct children are read here. Deeper levels are handled by the recursive
			// constructor.
			foreach (System.Xml.XmlNode childNode in sectionGroup.ChildNodes)
			{
				if (childNode.LocalName == "Section")
				{
					Sections.Add(new Section(childNode.OuterXml, _oneNoteXmlApi));
				}
				else if (childNode.LocalName == "SectionGroup")
				{
					SectionGroups.Add(new SectionGroup(childNode.OuterXml, _oneNoteXmlApi));
				}
			}
		}


		/// <summary>
		/// Deletes a section from the current section group
		/// </summary>
		/// <param name="sect">The section to be deleted</param>
		/// <returns>True is succeeded</returns>
		public bool DeleteSection(ref Section sect)
		{
			// The list entry is dropped before the application deletes it. Only direct sections of
			// this group can be removed, not ones in nested groups.
			var result = Sections.Remove(sect);

			if (result)
			{
				_oneNoteXmlApi.DeleteHierarchy(sect.Id);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Deletes a section group from the current section group
		/// </summary>
		/// <param name="sectGroup">The section group to be deleted</param>
		/// <returns>True is succeeded</returns>
		public bool DeleteSectionGroup(ref SectionGroup sectGroup)
		{
			var result = SectionGroups.Remove(sectGroup);

			if (result)
			{
				_oneNoteXmlApi.DeleteHierarchy(sectGroup.Id);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the current (selected) section
		/// </summary>
		/// <param name="sect">The selected section</param>
		/// <returns>True is succeeded</returns>
		public bool GetSelectedSection(ref Section sect)
		{
			// Direct sections are checked before nested groups, so a direct selected section takes
			// precedence. The search is depth-first in document order.
			foreach (Section iSect in Sections)
			{
				if (!iSect.Selected)
				{
					continue;

				}

				sect = iSect;

				return true;
			}

			foreach (SectionGroup sectGroup in SectionGroups)
			{
				if (sectGroup.GetSelectedSection(ref sect))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets a section from its id
		/// </summary>
		/// <param name="sect">the selected section</param>
		/// <param name="id">the section id</param>
		/// <returns>True is succeeded</returns>
		public bool GetSection(ref Section sect, string id)
		{
			// Ids are compared with ordinal string equality. The first match in depth-first order
			// is returned, and sect is left unchanged when nothing matches.
			foreach (Section iSect in Sections)
			{
				if (iSect.Id != id)
				{
					continue;
				}

				sect = iSect;

				return true;
			}

			foreach (SectionGroup sectGroup in SectionGroups)
			{
				if (sectGroup.GetSection(ref sect, id))
				{
					return true;
				}
			}

			return false;
		}
	}
}
