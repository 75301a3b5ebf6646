/*
 * On construction, reads the full OneNote hierarchy down to pages through COM in the 2010 schema.
 * It turns each top-level Notebook element into a NoteBook and keeps the Unfiled Notes section if
 * there is one. Later lookups only search these parsed objects.
 */
using System.Collections.Generic;
using System.Xml;
using Microsoft.Office.Interop.OneNote;

namespace OneNoteCommon.OneNoteAPI
{
	public class NoteBooks
	{
		private readonly Application _oneNoteXmlApi;
		public List<NoteBook> Notebooks { get; set; }

		/// <summary>
		/// The application's Unfiled Notes section; null when the hierarchy has none.
		/// </summary>
		public Section UnfiledNotes { get; set; }

		public NoteBooks()
		{
			Notebooks = new List<NoteBook>();
			_oneNoteXmlApi = new ApplicationClass();

			string xml;
			// A null start id asks for the whole hierarchy. hsPages includes every page, so
			// construction time grows with the size of the notebooks.
			_oneNoteXmlApi.GetHierarchy(null, HierarchyScope.hsPages, out xml,
				XMLSchema.xs2010);

			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(xml);
			// This assumes the root element is the document's last child. Only its direct Notebook
			// children become notebooks.
			foreach (XmlNode noteXML in xmlDocument.LastChild.ChildNodes)
			{
				if (noteXML.LocalName == "Notebook")
				{
					Notebooks.Add(new NoteBook(noteXML.OuterXml, _oneNoteXmlApi));
				}
			}

			XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
			nsmgr.AddNamespace("one", OneNoteNamespace.NameSpace);
			// Takes the first Section under an UnfiledNotes element anywhere in the document.
			XmlNode unfiled = xmlDocument.SelectSingleNode("//one:UnfiledNotes/one:Section", nsmgr);
			if (unfiled != null)
			{
				UnfiledNotes = new Section(unfiled.OuterXml, _oneNoteXmlApi);
			}
		}

		public bool DeleteNoteBook(ref NoteBook book)
		{
			bool found = Notebooks.Remove(book);
			if (found)
			{
				_oneNoteXmlApi.DeleteHierarchy(book.Id);
			}

			return found;
		}
		public bool GetSelectedNotebook(ref NoteBook notebook)
		{
			foreach (NoteBook note in Notebooks)
			{
				if (note.Selected)
				{
					notebook = note;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Searches each notebook's direct sections, then its groups, before moving to the next
		/// notebook. When nothing matches, section is left unchanged.
		/// </summary>
		public bool GetSection(ref Section section, string id)
		{
			foreach (NoteBook note in Notebooks)
			{
				foreach (Section sect in note.Sections)
				{
					if (sect.Id == id)
					{
						section = sect;
						return true;
					}
				}

				foreach (SectionGroup sectgroup in note.SectionGroups)
				{
					if (sectgroup.GetSection(ref section, id))
						return true;
				}
			}

			return false;
		}
	}
}
