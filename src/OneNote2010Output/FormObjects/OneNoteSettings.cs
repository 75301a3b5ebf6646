/*
 * Static, process-wide settings that choose where captures go, plus an optional fixed section,
 * kept as a flat XML file named Settings.XML under PreferenceDirectory. PreferenceDirectory has to
 * be set before ReadXmlSettings or WriteXmlSettings is called. The four mode flags are kept so
 * that normally one is true: the Select methods and Read each set one flag and clear the others.
 * ReadXmlSettings rewrites the file from memory whenever it is missing or does not read cleanly.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;

namespace OneNote2010Output.FormObjects
{
    internal class OneNoteSettings
    {
		/// <summary>
		/// Starts with a backslash and is appended directly, so PreferenceDirectory has no trailing
		/// separator: "Prefs" becomes "Prefs\Settings.XML".
		/// </summary>
		static string _file = "\\Settings.XML";
		static string _preferenceDirectory;                        

		#region Properties
		#region Stuff from Options Dialog
		//Where to put captures
		static bool _InsertAtCursor = true;        
		static bool _InsertInUnfiled = false;
		static bool _PromptForPage = false;                
		static bool _InsertInNewPage = false;      
		//Insert into Section Specific Options
		static bool _AlwaysInSection = false;
		static string _SectionName = "";
		static string _SectionId = "";
		#endregion
		#region Publics
		/// <summary>
		/// The mode flags are read-only from outside and change only through the Select methods and
		/// Read.
		/// </summary>
		public static bool PromptForPage { get { return _PromptForPage; } }
		public static bool InsertInUnfiled { get { return _InsertInUnfiled; } }
		public static bool InsertAtCursor { get { return _InsertAtCursor; } }
		public static bool InsertInNewPage { get { return _InsertInNewPage; } }						
		#endregion
		#region Insert in Section stuff
		/// <summary>
		/// These three can be set directly, but they are saved only when WriteXmlSettings runs.
		/// </summary>
		public static bool AlwaysInSection { get { return _AlwaysInSection; } set { _AlwaysInSection = value; } }
		public static string SectionName { get { return _SectionName; } set { _SectionName = value; } }
		public static string SectionId { get { return _SectionId; } set { _SectionId = value; } }
		public static string PreferenceDirectory { get { return _preferenceDirectory; } set { _preferenceDirectory = value; } }                		
		#endregion
		#endregion

		#region General IO
		/// <summary>
		/// This is the function to refresh the settings in memory, if the settings xml file does not exist it will create one.
		/// </summary>
		public static void ReadXmlSettings()
		{
			bool readSuccess = false;
			// If the directory or file is missing, the current in-memory values are written. On a
			// first run these are the defaults, so the file holds InsertAtCursor as True.
			if (Directory.Exists(_preferenceDirectory) && File.Exists(_preferenceDirectory+_file))
			{
				readSuccess = Read();
			}
			if (!readSuccess)
				WriteXmlSettings();			
		}
		public static void WriteXmlSettings()
		{
			if (!Directory.Exists(_preferenceDirectory))
			{
				Directory.CreateDirectory(_preferenceDirectory+"\\");
			}
			try
			{
				// Overwrites the file with an output_config root and one child per setting.
				// Convert.ToString writes booleans as "True" or "False", the exact text Read
				// compares against. On an exception only the message is shown, and the settings in
				// memory stay as they were.
				XmlTextWriter writer = new XmlTextWriter(_preferenceDirectory + _file, Encoding.UTF8);
				writer.Formatting = Formatting.Indented;

				writer.WriteStartElement("output_config");
				writer.WriteStartElement("PromptForPage");
				writer.WriteString(Convert.ToString(_PromptForPage));
				writer.WriteEndElement();
				writer.WriteStartElement("InsertAtCursor");
				writer.WriteString(Convert.ToString(_InsertAtCursor));
				writer.WriteEndElement();
				writer.WriteStartElement("InsertInUnfiled");
				writer.WriteString(Convert.ToString(_InsertInUnfiled));
				writer.WriteEndElement();
				writer.WriteStartElement("InsertInNewPage");
				writer.WriteString(Convert.ToString(_InsertInNewPage));
				writer.WriteEndElement();
				//section stuff
				writer.WriteStartElement("AlwaysInSection");
				writer.WriteString(Convert.ToString(_AlwaysInSection));
				writer.WriteEndElement();
				writer.WriteStartElement("SectionName");
				writer.WriteString(Convert.ToString(_SectionName));
				writer.WriteEndElement();
				writer.WriteStartElement("SectionId");
				writer.WriteString(Convert.ToString(_SectionId));
				writer.WriteEndElement();

				writer.WriteEndElement();
				writer.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		
		/// <summary>
		/// Scans element nodes by name and takes each value from ReadInnerXml. readCount counts the
		/// mode elements whose value is "True", and elements with other names are ignored.
		/// </summary>
		static bool Read()
		{
			ushort readCount = 0;
			XmlTextReader reader = null;
			try
			{
				reader = new XmlTextReader(_preferenceDirectory + _file);
				// With no resolver, the reader does not load external resources the file refers
				// to.
				reader.XmlResolver = null;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							case "PromptForPage":
								// The comparison is exact, so "true" or " True" counts as false. A
								// false value clears only this flag and leaves the others
								// unchanged.
								if (reader.ReadInnerXml() == "True")
								{
									_PromptForPage = true;
									_InsertAtCursor = false;
									_InsertInUnfiled = false;
									_InsertInNewPage = false;
									readCount++;
								}
								else
									_PromptForPage = false;
								break;
							case "InsertAtCursor":
								if (reader.ReadInnerXml() == "True")
								{
									_PromptForPage = false;
									_InsertAtCursor = true;
									_InsertInUnfiled = false;
									_InsertInNewPage = false;
									readCount++;
								}
								else
									_InsertAtCursor = false;
								break;
							case "InsertInUnfiled":
								if (reader.ReadInnerXml() == "True")
								{
									_PromptForPage = false;
									_InsertAtCursor = false;
									_InsertInUnfiled = true;
									_InsertInNewPage = false;
									readCount++;
								}
								else
									_InsertInUnfiled = false;
								break;
							case "InsertInNewPage":
								if (reader.ReadInnerXml() == "True")
								{
									_PromptForPage = false;
									_InsertInNewPage = true;
									_InsertAtCursor = false;
									_InsertInUnfiled = false;
									readCount++;
								}
								else
									_InsertInNewPage = false;
								break;
							case "AlwaysInSection":
								if (reader.ReadInnerXml() == "True")
									_AlwaysInSection = true;
								else
									_AlwaysInSection = false;
								break;
							case "SectionName":
								// ReadInnerXml returns the inner markup as it stands, so the name
								// and id are kept verbatim.
								_SectionName = reader.ReadInnerXml();
								break;
							case "SectionId":
								_SectionId = reader.ReadInnerXml();
								break;
						}
					}
				}
				reader.Close();
			}
			catch (Exception ex)
			{
				// The file is closed before ReadXmlSettings rewrites it.
				if (reader != null)
					reader.Close();
				// Any flags set before the failure stay as they are, and those are the values
				// ReadXmlSettings writes back.
				MessageBox.Show(ex.Message);
				return false;
			}
			// Exactly one mode must be "True". With none (count 0), or with two such as
			// PromptForPage and InsertAtCursor (count 2), the mode resets to InsertAtCursor and
			// false is returned, so the file is rewritten. Section values read so far are kept.
			if (readCount != 1)
			{
				_InsertAtCursor = true;
				_InsertInUnfiled = false;
				_PromptForPage = false;
				_InsertInNewPage = false;
				return false;
			}
			return true;
		}
		#endregion

		#region Setters
		/// <summary>
		/// Each Select method changes only the values in memory, and WriteXmlSettings has to be
		/// called to save them.
		/// </summary>
		public static void SelectInsertAtCursor()
		{
			_InsertAtCursor = true;
			_InsertInUnfiled = false;
			_PromptForPage = false;
			_InsertInNewPage = false;
		}
		public static void SelectPromptForPage()
		{
			_InsertAtCursor = false;
			_InsertInUnfiled = false;
			_PromptForPage = true;
			_InsertInNewPage = false;
		}
		public static void SelectInsertInUnfiled()
		{
			_InsertAtCursor = false;
			_InsertInUnfiled = true;
			_PromptForPage = false;
			_InsertInNewPage = false;
		}
		public static void SelectInsertInNewPage()
		{
			_InsertAtCursor = false;
			_InsertInUnfiled = false;
			_PromptForPage = false;
			_InsertInNewPage = true;
		}
		#endregion
    }
}
