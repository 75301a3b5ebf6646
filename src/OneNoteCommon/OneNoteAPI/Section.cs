using System;
using System.Collections.Generic;
using System.Security;
using Microsoft.Office.Interop.OneNote;
using Application = Microsoft.Office.Interop.OneNote.Application;

namespace OneNoteCommon.OneNoteAPI
{
	/// <summary>
	/// Wraps one section of the hierarchy XML and builds a Page for each direct one:Page child.
	/// </summary>
	public class Section
	{
		private readonly Application _oneNoteXmlApi;

		public List<Page> Pages { get; set; }
		public string Id { get; set; }
		public string Xml { get; set; }
		public bool Selected { get; set; }
		public string Name { get; set; }

		public Section()
		{
		}

		public Section(string xml, Application oneNoteApi)
		{
			Pages = new List<Page>();
			_oneNoteXmlApi = oneNoteApi;

			Xml = xml;
			var doc = new System.Xml.XmlDocument();
			doc.LoadXml(Xml);

			var ns = new System.Xml.XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("one", OneNoteNamespace.NameSpace);
			// The root must be one:Section. If it isn't, section is null and the attribute loop
			// throws.
			var section = doc.SelectSingleNode("/one:Section", ns);
			Selected = false;


			foreach (System.Xml.XmlAttribute value in section.Attributes)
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

			var pagesInSection = doc.SelectNodes("/one:Section/one:Page", ns);

			foreach (System.Xml.XmlNode childNode in pagesInSection)
			{
				if (childNode.LocalName == "Page")
				{
					Pages.Add(new Page(childNode.OuterXml, _oneNoteXmlApi));
				}
			}
		}


		/// <summary>
		/// Deletes a Page from the Section
		/// </summary>
		/// <param name="page">The Page to be deleted</param>
		/// <returns>True is succeeded</returns>
		public bool DeletePage(ref Page page)
		{
			// The item is removed from the list before the application is asked to delete it. If
			// DeleteHierarchy throws, the list and the notebook disagree. Remove compares by
			// reference, so only this instance matches.
			var result = Pages.Remove(page);

			if (result)
			{
				_oneNoteXmlApi.DeleteHierarchy(page.Id);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets The current (Selected) page
		/// </summary>
		/// <param name="page">The selected Page</param>
		/// <returns>True is succeeded</returns>
		public bool GetSelectedPage(ref Page page)
		{
			// The first selected page wins. The ref argument is left unchanged when none is
			// selected.
			foreach (Page iPage in Pages)
			{
				if (!iPage.Selected)
				{
					continue;
				}

				page = iPage;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Creates a new page in the Section (At the End) and adds the
		/// picture from the given file.
		/// </summary>
		/// <param name="pageName">Name of the new Page</param>
		/// <param name="fileLocation">The file Location</param>
		/// <returns>True is succeeded</returns>
		public bool AddImageOnNewPage(string pageName, string fileLocation)
		{
			try
			{
				string newPageId;
				// The new page is created at the end of this section. Its Id must be the
				// application's section ID.
				_oneNoteXmlApi.CreateNewPage(Id, out newPageId);
				string rawData;
				_oneNoteXmlApi.GetPageContent(newPageId, out rawData, PageInfo.piBinaryDataSelection, XMLSchema.xs2010);
				var x = new System.Xml.XmlDocument();
				x.LoadXml(rawData);
				System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(x.NameTable);
				ns.AddNamespace("one", OneNoteNamespace.NameSpace);

				// Set the name of the page
				x.SelectSingleNode("//one:Page/one:Title/one:OE/one:T", ns).SelectSingleNode("text()").Value = pageName;
				_oneNoteXmlApi.UpdatePageContent(x.OuterXml, DateTime.MinValue, XMLSchema.xs2010);
				// <one:Image>
				//		<one:Position x="864" y="100" />
				//		<one:File path="C:\Images\image.png"/>
				// </one:Image>

				var page = x.SelectSingleNode("//one:Page", ns);

				var imgNodeRaw = "<one:Image><one:File path=\"" + SecurityElement.Escape(fileLocation) + "\" /></one:Image>";

				page.InnerXml = page.InnerXml + imgNodeRaw;
				// The whole document is sent again, including the title change already saved
				// above.
				_oneNoteXmlApi.UpdatePageContent(x.OuterXml, DateTime.MinValue, XMLSchema.xs2010);

				_oneNoteXmlApi.GetPageContent(newPageId, out rawData, PageInfo.piBinaryDataSelection, XMLSchema.xs2010);

				x.LoadXml(rawData);

				// A new page holds only this image, so the first Image is the one added.
				var elementWithId = (System.Xml.XmlElement)x.SelectSingleNode("//one:Image", ns);
				_oneNoteXmlApi.NavigateTo(newPageId, elementWithId.GetAttribute("objectID"), false);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}
	}
}
