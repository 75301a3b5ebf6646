using System;
using System.Drawing;
using System.Globalization;
using System.Security;
using Microsoft.Office.Interop.OneNote;
using Application = Microsoft.Office.Interop.OneNote.Application;


namespace OneNoteCommon.OneNoteAPI
{
	/// <summary>
	/// Wraps one page of the hierarchy XML. Name, Id and Selected are read once at construction and
	/// are not refreshed afterwards.
	/// </summary>
	public class Page
	{
		private readonly Application _oneNoteXmlApi;

		public string Id { get; set; }
		public string Xml { get; set; }
		public string Name { get; set; }
		public bool Selected { get; set; }

		public Page()
		{
		}

		/// <summary>
		/// The xml must have a one:Page root. If it doesn't, page is null and the attribute loop
		/// throws.
		/// </summary>
		public Page(string xml, Application oneNoteApi)
		{
			_oneNoteXmlApi = oneNoteApi;

			Xml = xml;

			var x = new System.Xml.XmlDocument();
			x.LoadXml(Xml);
			
			var ns = new System.Xml.XmlNamespaceManager(x.NameTable);
			ns.AddNamespace("one", OneNoteNamespace.NameSpace);
			var page = x.SelectSingleNode("/one:Page", ns);
			Selected = false;

			foreach (System.Xml.XmlAttribute value in page.Attributes)
			{
				switch (value.Name)
				{
					case "name":
						Name = value.Value;
						break;
					case "ID":
						Id = value.Value;
						break;
					// Only the presence of isCurrentlyViewed is checked, not its value, so any
					// value marks the page as selected.
					case "isCurrentlyViewed":
						Selected = true;
						break;
				}
			}
		}


		/// <summary>
		/// Pastes a picture to the end of the activePage
		/// </summary>
		/// <param name="fileLocation">The file Location</param>
		/// <returns>True is succeeded</returns>
		public bool AddPictureAtEnd(string fileLocation)
		{
			return AddPictureAtEnd(fileLocation, new ImageSize());
		}

		/// <summary>
		/// Pastes a picture to the end of the activePage
		/// </summary>
		/// <param name="fileLocation">The file Location</param>
		/// <param name="size">The image size</param>
		/// <returns>True is succeeded</returns>
		public bool AddPictureAtEnd(string fileLocation, ImageSize size)
		{
			try
			{
				// <one:Image>
				//		<one:Position x="864" y="100" />
				//		<one:File path="C:\\Images\\image.png"/>
				// </one:Image>

				string rawData;
				// The page is fetched fresh here rather than taken from Xml, because the hierarchy
				// XML given to the constructor has no page content.
				_oneNoteXmlApi.GetPageContent(Id, out rawData, PageInfo.piBinaryDataSelection, XMLSchema.xs2010);
				var x = new System.Xml.XmlDocument();
				x.LoadXml(rawData);
				System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(x.NameTable);
				ns.AddNamespace("one", OneNoteNamespace.NameSpace);
				var page = x.SelectSingleNode("/one:Page", ns);

				// fileLocation is escaped, so a quote or ampersand in the path stays inside the
				// attribute.
				var imgNodeRaw = "<one:Image><one:File path=\"" + SecurityElement.Escape(fileLocation) + "\" />";
				if (size.Valid)
				{
					// The Size element is written only when size.Valid is true. Otherwise the
					// application keeps the image's own dimensions.
					imgNodeRaw += "<one:Size width=\"" + size.Width + "\" height=\"" + size.Height + "\" />";
				}
				imgNodeRaw += "</one:Image>";

				// With no Position, the application places the appended Image after the existing
				// content.
				page.InnerXml = page.InnerXml + imgNodeRaw;
				_oneNoteXmlApi.UpdatePageContent(page.OuterXml, DateTime.MinValue, XMLSchema.xs2010);

				string pageContentRaw;
				// The page is read again because the objectID of the new image is assigned only
				// when the update is saved. The last Image in document order is taken to be the
				// new one.
				_oneNoteXmlApi.GetPageContent(Id, out pageContentRaw, PageInfo.piBinaryDataSelection, XMLSchema.xs2010);

				x.LoadXml(pageContentRaw);
				var nodes = x.SelectNodes("//one:Image", ns);

				_oneNoteXmlApi.NavigateTo(Id, ((System.Xml.XmlElement)nodes[nodes.Count - 1]).GetAttribute("objectID"));
			}
			catch (Exception e)
			{
				// The last 8 characters of the message are compared against one error code. When
				// it matches, the method goes to the page without selecting the image and still
				// reports success. Every other failure returns false.
				if (e.Message.Substring(e.Message.Length - 8).ToLower() == "80042014")
				{
					_oneNoteXmlApi.NavigateTo(Id);
					return true;
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Pastes a picture to the selected OE
		/// </summary>
		/// <param name="fileLocation">The file Location</param>
		/// <returns>True is succeeded</returns>
		public bool AddPictureAtCursor(string fileLocation)
		{
			//No active Page?
			_oneNoteXmlApi.NavigateTo(Id);
			// Selected reflects the state at construction and is not re-read after NavigateTo. A
			// page that was not current then always returns false here.
			if (!Selected)
			{
				return false;
			}

			//Get the active Page
			string rawData;
			_oneNoteXmlApi.GetPageContent(Id, out rawData, PageInfo.piBinaryDataSelection, XMLSchema.xs2010);
			var x = new System.Xml.XmlDocument();
			x.LoadXml(rawData);

			System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(x.NameTable);
			ns.AddNamespace("one", OneNoteNamespace.NameSpace);

			// With no element marked selected="all" there is no cursor to insert at.
			System.Xml.XmlNodeList nodeSelected = x.SelectNodes("//*[@selected=\"all\"]", ns);
			if (nodeSelected.Count == 0)
			{
				return false;
			}
			//Selection in the title? then add the picture at the end
			if (nodeSelected[0].ParentNode.ParentNode.LocalName == "Title")
			{
				// A caret in the title cannot hold an image, so the image is appended to the end
				// of the page instead.
				return AddPictureAtEnd(fileLocation);
			}

			//If the Selection was not a text, it must have a Position. Use it
			if (nodeSelected[0].LocalName != "T")
			{
				//Detect if a selection exists over the OEChildren
				foreach (System.Xml.XmlNode value in nodeSelected[0].ChildNodes)
				{
					if (value.LocalName == "Position")
					{
						// The image is placed at the selected object's own Position, so it sits at
						// the same coordinates as that object.
						return AddPictureAtLocation(fileLocation, float.Parse(value.Attributes["x"].Value, CultureInfo.InvariantCulture), float.Parse(value.Attributes["y"].Value, CultureInfo.InvariantCulture));
					}
				}
			}
			//If the selection is over an OE tag, insert the Image wrapped on two OEs
			else if (nodeSelected[0].LocalName == "T")
			{
				// If over the Text we had to:
				// Get the height and width of the image
				// Get the position width and height of other elements
				// Determinate if we need to change the Image Size related with the other elements

				// We need a wraper tag to set the Image as an OE tag
				const string newWrapper = "</one:OE>";

				// Open the image as a BMP to get the Width and the Height
				var imageBitmap = new Bitmap(fileLocation);
				// Get the current position in x and y for the selected node
				var currentX = 0;
				var currentY = 0;

				var currentWidth = 0;
				var currentHeight = 0;

				// The image starts at its pixel size and is only ever shrunk below.
				var newWidth = imageBitmap.Width;
				var newHeight = imageBitmap.Height;

				// Calculate the Aspect Ratio of the Image
				var aspectRatio = (double)imageBitmap.Width / imageBitmap.Height;
				// Close the image
				imageBitmap.Dispose();

				// Get the position of all the Nodes in the current Page as an <OE>
				System.Xml.XmlNodeList posNodes = x.SelectNodes("//one:Position[../one:Size]", ns);
				// posNodes and sizeNodes are paired by index, so both take only the elements that
				// have a Position and a Size. An image inside an outline has a Size alone.
				System.Xml.XmlNodeList sizeNodes = x.SelectNodes("//one:Size[../one:Position]", ns);
				// Get the position of the selected node.
				System.Xml.XmlNodeList selectedNodes = x.SelectNodes("//one:Outline[@selected=\"partial\"]", ns);
				// The last partially selected Outline is taken as the one holding the caret. Its
				// Position and Size are the reference for the overlap checks.
				foreach (System.Xml.XmlNode selectedNode in selectedNodes[selectedNodes.Count - 1].ChildNodes)
				{
					if (selectedNode.LocalName == "Position")
					{
						currentX = ConvertStringToInt(((System.Xml.XmlElement)selectedNode).GetAttribute("x"));
						currentY = ConvertStringToInt(((System.Xml.XmlElement)selectedNode).GetAttribute("y"));
					}

					if (selectedNode.LocalName == "Size")
					{
						currentWidth = ConvertStringToInt(((System.Xml.XmlElement)selectedNode).GetAttribute("width"));
						currentHeight = ConvertStringToInt(((System.Xml.XmlElement)selectedNode).GetAttribute("height"));
					}
				}

				// The Image should not exceed the OneNote Width (1,232 px)
				// But then again, the Note position and size can be changed
				// So we set the max width to 640px which is probably greater
				// than most notes
				if (currentX + newWidth > 640)
				{
					// This caps the right edge at 640. For example, currentX 200 with an 800 px
					// image gives width 440. Height is not rescaled here, so the aspect ratio is
					// lost.
					newWidth = 640 - currentX;
				}

				// Check if new position and size of the image OE will overlap some other element
				for (var count = 0; count < posNodes.Count; count++)
				{
					// Position x and y
					var posX = ConvertStringToInt(((System.Xml.XmlElement)posNodes[count]).GetAttribute("x"));
					var posY = ConvertStringToInt(((System.Xml.XmlElement)posNodes[count]).GetAttribute("y"));
					// Height and width
					var height = ConvertStringToInt(((System.Xml.XmlElement)sizeNodes[count]).GetAttribute("height"));
					var width = ConvertStringToInt(((System.Xml.XmlElement)sizeNodes[count]).GetAttribute("width"));

					// We need to validate this only if the new image is
					// On the left and upper-right side of the other element
					// Or what the same:
					// When the bottom-right side of the new image lies close
					// To the top-left side of another element
					// If the new width lies left to the other width and lies above the other Height
					if (currentX + newWidth > posX && currentY + newHeight > posY)
					{
						// Also do not reduce the Image Size if Position and Size are equal
						if (currentX >= posX && currentY >= posY || posX == currentX || posX + width <= currentX ||
						    currentY >= posY + height)
						{
							// Elements already above or left of the outline, sharing its x, or
							// lying wholly to its left or above it are ignored. The outline's own
							// Position also matches the first test and is skipped.
							continue;
						}

						// If the Y-Width will overlap first
						if (currentX + newWidth - posX < currentY + newHeight - posY)
						{
							// The horizontal overrun is smaller, so only the width is trimmed to
							// stop at the other element's left edge.
							newWidth = posX - currentX;
						}
						// If the X-Width will overlap First
						else
						{
							// Here the height is trimmed to the other element's top, and the width
							// follows the aspect ratio without growing past an earlier cap. For
							// example, a gap of 100 with ratio 1.6 gives width 160.
							newHeight = posY - currentY;
							newWidth = Math.Min(newWidth, (int)(newHeight * aspectRatio));
						}
					}
				}

				// Ensure imageWidht and imageHeight are not 0
				if (newHeight < 1)
				{
					// The trims can give zero or negative sizes when elements touch. Those are
					// clamped to 1.
					newHeight = 1;
				}

				if (newWidth < 1)
				{
					newWidth = 1;
				}

				// Set the dimensions of the Outline when it is small
				if (currentWidth <= 75 && currentHeight <= 15)
				{
					foreach (System.Xml.XmlNode selectedNode in selectedNodes[selectedNodes.Count - 1].ChildNodes)
					{
						if (selectedNode.LocalName == "Size")
						{
							selectedNode.Attributes["width"].Value = newWidth.ToString();
							selectedNode.Attributes["height"].Value = newHeight.ToString();
						}
					}
				}

				// This closes the OE that holds the text, adds an OE with the image, and reopens
				// an OE for the text's later siblings, splitting the paragraph at the selection.
				var imgNodeRaw = newWrapper;
				imgNodeRaw += "<one:OE><one:Image><one:File path=\"" + SecurityElement.Escape(fileLocation) + "\" /></one:Image>";
				imgNodeRaw += "</one:OE><one:OE>";

				// Get the current node raw string
				var rawData2 = nodeSelected[0].ParentNode.ParentNode.InnerXml;

				// Get the raw object OE data
				var rawDataNode = nodeSelected[0].ParentNode.InnerXml;

				// Remove the Object OE assignation
				rawDataNode = rawDataNode.Replace(" xmlns:one=\"" + OneNoteNamespace.NameSpace + "\"", "");

				// Add the new image near this node
				var newString = rawDataNode + imgNodeRaw;

				// Replace the data in the XML
				rawData2 = rawData2.Replace(rawDataNode, newString);
				// Set the new Inner XML

				nodeSelected[0].ParentNode.ParentNode.InnerXml = rawData2;

				// Update OneNote
				_oneNoteXmlApi.UpdatePageContent(x.OuterXml, DateTime.MinValue, XMLSchema.xs2010);
				return true;
			}

			// This only works if the selection is over a OE tag
			// meaning that the specific image must fit in its Parent
			// thats why we need the OEChildren container
			// Wrap the Image in a <one:OE> Container
			var imgNodeRaw2 = "<one:OE><one:Image><one:File path=\"" + SecurityElement.Escape(fileLocation) + "\" /></one:Image>";
			imgNodeRaw2 += "</one:OE>";

			// Get the current node
			var currentNode = nodeSelected[0].ParentNode;
			// This is reached only for a non-text selection with no Position child. The image is
			// appended only when that selection sits directly in an OEChildren.
			if (currentNode.LocalName == "OEChildren")
			{
				// Add the Child node without the position
				currentNode.InnerXml += imgNodeRaw2;
				// Update OneNote
				_oneNoteXmlApi.UpdatePageContent(x.OuterXml, DateTime.MinValue, XMLSchema.xs2010);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Paste picture to a location
		/// </summary>
		/// <param name="fileLocation">The file Location</param>
		/// <param name="x">Horizontal</param>
		/// <param name="y">Vertical</param>
		/// <returns>True is succeeded</returns>
		public bool AddPictureAtLocation(string fileLocation, float x, float y)
		{
			return AddPictureAtLocation(fileLocation, x, y, new ImageSize());
		}

		/// <summary>
		/// Paste picture to a location
		/// </summary>
		/// <param name="fileLocation">The file Location</param>
		/// <param name="x">Horizontal</param>
		/// <param name="y">Vertical</param>
		/// <param name="size">The image size</param>
		/// <returns>True is succeeded</returns>
		public bool AddPictureAtLocation(string fileLocation, float x, float y, ImageSize size)
		{
			// <one:Image>
			//		<one:Position x="864" y="100" />
			//		<one:File path="C:\Images\image.png"/>
			// </one:Image>

			string rawData;
			_oneNoteXmlApi.GetPageContent(Id, out rawData, PageInfo.piBinaryDataSelection, XMLSchema.xs2010);

			var doc = new System.Xml.XmlDocument();
			doc.LoadXml(rawData);

			var ns = new System.Xml.XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("one", OneNoteNamespace.NameSpace);
			var page = doc.SelectSingleNode("/one:Page", ns);

			// The invariant culture keeps a '.' decimal separator whatever the user's locale.
			var imgNodeRaw = "<one:Image><one:Position x=\"" + x.ToString(CultureInfo.InvariantCulture) + "\" y=\"" + y.ToString(CultureInfo.InvariantCulture) + "\" />";
			imgNodeRaw += "<one:File path=\"" + SecurityElement.Escape(fileLocation) + "\" />";

			if (size.Valid)
			{
				imgNodeRaw += "<one:Size width=\"" + size.Width + "\" height=\"" + size.Height + "\" />";
			}

			imgNodeRaw += "</one:Image>";

			page.InnerXml = page.InnerXml + imgNodeRaw;
			_oneNoteXmlApi.UpdatePageContent(page.OuterXml, DateTime.MinValue, XMLSchema.xs2010);

			string pageContentRaw;
			_oneNoteXmlApi.GetPageContent(Id, out pageContentRaw, PageInfo.piBinaryDataSelection, XMLSchema.xs2010);

			doc.LoadXml(pageContentRaw);
			var node = doc.SelectNodes("//one:Image", ns);

			// As in AddPictureAtEnd, the last Image in the reloaded page is taken as the new one
			// and brought into view. Unlike that method, exceptions are not caught here.
			_oneNoteXmlApi.NavigateTo(Id, ((System.Xml.XmlElement)node[node.Count - 1]).GetAttribute("objectID"));

			return true;
		}

		/// <summary>
		/// Converts a string into an int
		/// </summary>
		/// <param name="value">A string</param>
		/// <returns>A Int</returns>
		private static int ConvertStringToInt(string value)
		{
			// Parsing through double accepts decimal coordinates such as "36.5". The cast
			// truncates toward zero, giving 36.
			return (int)Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
	}
}
