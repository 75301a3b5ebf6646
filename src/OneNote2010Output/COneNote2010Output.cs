/*
 * A COM-visible output component that a host drives through ISnagIt and a set of interfaces,
 * sending a saved capture into OneNote 2010. The host first passes its ISnagIt object to
 * InitializeComponent and its package and preference directories to
 * SetComponentCategoryPreferences; until the latter runs, both directories are empty strings.
 * SelectOutputMenuItem takes a menu id, saves the capture to a file, inserts it through OneNoteAPI
 * or a dialog, deletes the file and, on success, shows a toaster naming the page. Output reads the
 * stored settings and calls SelectOutputMenuItem with the id of the chosen mode.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.OneNote;
using SNAGITLib;
using CommonUtilAssembly;
using OneNoteCommon;
using OneNoteAPI = OneNoteCommon.OneNoteAPI;

namespace OneNote2010Output
{
	[Guid("8E447258-ECBA-449D-931B-B38C6E9805B7"), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	public partial class COneNote2010Output : MarshalByRefObject, IComponentInitialize, IComponentTerminate, IOutput, IOutputMenu, IPackageOptionsUI, IComponentWantsCategoryPreferences
	{
		/// <summary>
		/// Host object taken from InitializeComponent; it is null when the passed object is not an
		/// ISnagIt, and every dialog then gets a zero owner handle instead of TopLevelHWnd.
		/// </summary>
		private ISnagIt m_pSnagIt;
		/// <summary>
		/// Used to build the toaster icon path and passed to the forms.
		/// </summary>
		private string m_dirPackage = "";
		/// <summary>
		/// Copied into the static OneNoteSettings.PreferenceDirectory before settings are read or
		/// the options dialog opens, because that class keeps one shared directory.
		/// </summary>
		private string m_dirPrefs = "";
		
		public void InitializeComponent(object obj, IComponent component, componentInitializeType type)
		{
			m_pSnagIt = obj as ISnagIt;
			OneNoteNamespace.NameSpace = "http://schemas.microsoft.com/office/onenote/2010/onenote";
		}
		public void TerminateComponent(componentTerminateType termType)
		{
		}
		/// <summary>
		/// The ids "0" to "3" are the strings SelectOutputMenuItem and Output switch on for the
		/// four insert modes, and "4" opens the options dialog.
		/// </summary>
		public string GetOutputMenuData()
		{
			string sInsertAtCursor = "Insert at Cursor";
			string sInsertInUnfiled = "Insert into Unfiled Notes";
			string sInsertInNewPage = "Insert into New Page";
			string sInsertInExistingPage = "Insert into Existing Page";
			string sOptions = "Options...";
			return "<menu> <menuitem label=\"" + sInsertAtCursor + "\" id=\"0\" /> <menuitem label=\"" + sInsertInUnfiled +
				"\" id=\"1\"  /> <menuitem label=\"" + sInsertInNewPage + "\" id=\"2\"  /> <menuitem label=\"" +
				sInsertInExistingPage + "\" id=\"3\" /><menuseparator /> <menuitem label=\"" + sOptions + "\" id=\"4\" /></menu>";
		}
		/// <summary>
		/// bToast tracks whether the insert succeeded and sPage holds the page name for the
		/// toaster. An id outside "0" to "4" leaves bToast false and does nothing.
		/// </summary>
		public void SelectOutputMenuItem(string id)
		{
			bool bToast = false;
			string sPage = "";
			try
			{
				if (id == "0")
				{
					bToast = true;
					OneNoteAPI.API oApi = new OneNoteAPI.API();
					string file = this.SaveScreenCapture();
					// The out argument is discarded; the page name is read from PageInsertedOn
					// afterwards.
					oApi.InsertImageAtCursor(file, out _);
					sPage = oApi.PageInsertedOn;
					System.IO.File.Delete(file);
				}
				else if (id == "1")
				{
					bToast = true;
					OneNoteAPI.API oApi = new OneNoteAPI.API();
					string file = this.SaveScreenCapture();
					// A false return suppresses the toaster and shows an error, but the page name
					// is still read and the file still deleted.
					if (!oApi.addImageInUnfNotes(file))
					{
						bToast = false;
						MessageBox.Show("The OneNote 2010 accessory could not insert the selected image.", "Error Inserting Image");
					}
					sPage = oApi.PageInsertedOn;
					System.IO.File.Delete(file);
				}
				else if (id == "2")
				{
					// Settings are reloaded here because AlwaysInSection and SectionId decide
					// which path is taken.
					FormObjects.OneNoteSettings.PreferenceDirectory = m_dirPrefs;
					FormObjects.OneNoteSettings.ReadXmlSettings();
					bToast = true;
					OneNoteAPI.API oApi = new OneNoteAPI.API();
					string file = this.SaveScreenCapture();
					// With AlwaysInSection, only a page title is asked for and the page goes into
					// the stored section; otherwise the user picks the location in SelectorForm.
					if (FormObjects.OneNoteSettings.AlwaysInSection)
					{
						FormObjects.PageTitle ptForm = new FormObjects.PageTitle();
						IntPtr ptr = new IntPtr( m_pSnagIt == null ? 0 : m_pSnagIt.TopLevelHWnd );
						if (ptForm.ShowDialog(new Win32HWndWrapper(ptr)) == DialogResult.OK)
						{
							sPage = ptForm.PageName;
							OneNoteAPI.Section aSection = new OneNoteAPI.Section();
							// GetSection fills aSection by reference and returns false when
							// SectionId no longer matches a section, which is reported as an
							// insert failure.
							if (oApi.Notebooks.GetSection(ref aSection, FormObjects.OneNoteSettings.SectionId))
							{
								if (!aSection.AddImageOnNewPage(ptForm.PageName, file))
								{
									bToast = false;
									MessageBox.Show("The OneNote 2010 accessory could not insert the selected image.", "Error Inserting Image");
								}
							}
							else
							{
								bToast = false;
								MessageBox.Show("The OneNote 2010 accessory could not insert the selected image.", "Error Inserting Image");
							}
						}
						else
						{
							// Cancelling the title dialog suppresses the toaster without showing
							// an error.
							bToast = false;
						}
						ptForm.Dispose();
					}
					else
					{
						// The only difference from the existing-page call under id "3" is the
						// fourth argument, false here and true there.
						FormObjects.SelectorForm selectorForm = new FormObjects.SelectorForm(oApi.Notebooks, file, m_dirPackage, false, false);
						IntPtr ptr = new IntPtr( m_pSnagIt == null ? 0 : m_pSnagIt.TopLevelHWnd );
						if (selectorForm.ShowDialog(new Win32HWndWrapper(ptr)) != DialogResult.OK)
							bToast = false;
						// PageName is read even after a cancel, but it is only shown when bToast
						// is still true.
						sPage = selectorForm.PageName;
						selectorForm.Dispose();
					}

					// The forms are given the file path, so the file is deleted only after every
					// dialog has closed.
					System.IO.File.Delete(file);
				}
				else if (id == "3")
				{
					bToast = true;
					OneNoteAPI.API oApi = new OneNoteAPI.API();
					string file = this.SaveScreenCapture();
					FormObjects.SelectorForm selectorForm = new FormObjects.SelectorForm(oApi.Notebooks, file, m_dirPackage, true, false);

					IntPtr ptr = new IntPtr( m_pSnagIt == null ? 0 : m_pSnagIt.TopLevelHWnd );
					if (selectorForm.ShowDialog(new Win32HWndWrapper(ptr)) != DialogResult.OK)
						bToast = false;
					sPage = selectorForm.PageName;
					selectorForm.Dispose();
					System.IO.File.Delete(file);
				}
				else if (id == "4")
				{
					// The options path never sets bToast, so no toaster appears.
					this.ShowPackageOptionsUI();
				}
				if (bToast)
				{
					// Starts a process named snagit32, then shows the toaster with the page name
					// and the OneNote.ico file from the package directory; ToasterCallback is
					// passed as its callback.
					System.Diagnostics.Process.Start("snagit32");
					ToasterWrapper.DisplayToaster("Capture successfully sent to", sPage, m_dirPackage + "\\OneNote.ico", new MyCallback(this.ToasterCallback));
				}
			}
			catch (Exception e)
			{
				// Takes the last eight characters of the exception message, lowercased, and
				// matches them against the hex codes below. For example, a message ending in
				// "0x8004200B" gives "8004200b" and the read-only section message. Any unmatched
				// ending gives the generic error.
				switch (e.Message.Substring(e.Message.Length - 8).ToLower())
				{
					case "80042002":
						MessageBox.Show( "The OneNote 2010 accessory was unable to create a new section." ,"Error Creating a Section");
						break;
					case "80042003":
						MessageBox.Show("The OneNote 2010 accessory was unable to open the section.", "Error Opening a Section");
						break;
					case "80042004":
						MessageBox.Show("The OneNote 2010 accessory could not find the selected section.\nPlease choose a different section.", "Section Does Not Exist");
						break;						
					case "80042005":
						MessageBox.Show("The OneNote 2010 accessory could not find the selected page.\nPlease choose a different page.", "Page Does Not Exist");
						break;						
					case "80042006":
						MessageBox.Show("The OneNote 2010 accessory could not find the selected file.\nPlease choose a different file.", "File Does Not Exist");
						break;						
					case "80042007":
						MessageBox.Show("The OneNote 2010 accessory could not insert the selected image.\nPlease verify that the image is not damaged.", "Error Inserting an Image");
						break;						
					case "8004200a":
						MessageBox.Show("The OneNote 2010 accessory could not find the selected page.\nPlease choose a different page.", "Page Does Not Exist");
						break;
					case "8004200b":
						MessageBox.Show("The OneNote 2010 accessory could not update the section because it is read-only.", "Section is Read-Only");
						break;						
					case "8004200c":
						MessageBox.Show("The OneNote 2010 accessory could not update the page because it is read-only.", "Page is Read-Only");
						break;						
					case "8004200d":
						MessageBox.Show("The OneNote 2010 accessory could not insert outline text.", "Error Inserting Outline Text");
						break;
					case "8004200e":
						MessageBox.Show("The OneNote 2010 accessory could not continue because of an error.\nPlease try again. If this error continues please consult support. (Error #0x8004200e)", "Page Object Does Not Exist");
						break;
					case "80042011":
						MessageBox.Show("The OneNote 2010 accessory could not find the selected section group.\nPlease choose a different section group.", "Section Group Does Not Exist");
						break;
					case "80042012":
						MessageBox.Show("The OneNote 2010 accessory could not find the selected page in the section group.\nPlease choose a different page.", "Page Does Not Exist in Section Group");
						break;
					case "80042013":
						MessageBox.Show("The OneNote 2010 accessory could not find the active selection.", "No Active Selection");
						break;
					case "80042014":
						MessageBox.Show("The OneNote 2010 accessory could not continue because of an error.\nPlease try again. If this error continues please consult support. (Error #0x80042014)", "Object Does Not Exist");
						break;
					case "80042015":
						MessageBox.Show("The OneNote 2010 accessory could not find the notebook.\nPlease choose a different notebook.", "Notebook Does Not Exist");
						break;
					case "80042016":
						MessageBox.Show("The OneNote 2010 accessory could not insert the selected file.\nPlease verify that the file is not damaged.", "Error Inserting File");
						break;
					case "80042017":
						MessageBox.Show("OneNote 2010 does not allow names with these symbols:\n\n? \"  /  \\ < > * :\n\nPlease choose a name that doesn't include any of these symbols.", "Name is Invalid");
						break;
					case "80042018":
						MessageBox.Show("The OneNote 2010 accessory could not find the selected section group.\nPlease choose a different section group.", "Section Group Does Not Exist");
						break;
					case "8004201b":
						MessageBox.Show("The OneNote 2010 accessory could not access the section.\nPlease make sure the section is not locked or choose a different section.", "Section is Encrypted and Locked");
						break;
					case "8004201c":
						MessageBox.Show("The OneNote 2010 accessory could not continue because of an error.\nPlease try again. If this error continues please consult support. (Error #0x8004201c)", "Action Disabled By Policy");
						break;
					default:
						MessageBox.Show("The OneNote 2010 accessory could not continue because of an error.\nPlease try again. If this error continues please consult support.", "An Error Has Occurred");
						break;
				}
			}
		}
		/// <summary>
		/// Starts OneNote; any failure to start the process is reported as OneNote 2010 not being
		/// installed.
		/// </summary>
		private void ToasterCallback()
		{
			try
			{
				System.Diagnostics.Process.Start("onenote");
			}
			catch (Exception)
			{
				MessageBox.Show("Please verfiy that OneNote 2010 is installed and working properly." ,"OneNote 2010 Not Found");
			}
		}
		
		/// <summary>
		/// Only the preference directory is set here; the options dialog gets the package directory
		/// and the host window handle as owner.
		/// </summary>
		public void ShowPackageOptionsUI()
		{
			FormObjects.OneNoteSettings.PreferenceDirectory = m_dirPrefs;
			IntPtr ptr = new IntPtr( m_pSnagIt == null ? 0 : m_pSnagIt.TopLevelHWnd );
			FormObjects.DialogOptions options = new FormObjects.DialogOptions(m_dirPackage, ptr);
			options.ShowOptionsDialog();
		}

		/// <summary>
		/// The mode flags are tested in a fixed order and the first one set wins. When a successful
		/// read leaves exactly one flag true, only that branch runs. If none is set, nothing is
		/// output.
		/// </summary>
		public void Output()
		{
			FormObjects.OneNoteSettings.PreferenceDirectory = m_dirPrefs;
			FormObjects.OneNoteSettings.ReadXmlSettings();
			if (FormObjects.OneNoteSettings.InsertAtCursor)
            {
                SelectOutputMenuItem("0");
                return;
            }

            if (FormObjects.OneNoteSettings.InsertInUnfiled)
            {
                SelectOutputMenuItem("1");
                return;
            }

            if (FormObjects.OneNoteSettings.InsertInNewPage)
            {
                SelectOutputMenuItem("2");
                return;
            }

            if (FormObjects.OneNoteSettings.PromptForPage)
            {
                SelectOutputMenuItem("3");
            }
		}

		/// <summary>
		/// Stores the two directories that the rest of this class reads.
		/// </summary>
		public void SetComponentCategoryPreferences(SnagItOutputPreferences prefs)
		{
			m_dirPackage = prefs.PackageDir;
			m_dirPrefs = prefs.PreferencesDir;
		}		
	}
}
