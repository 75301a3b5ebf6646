using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace OneNote2010.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[DebuggerNonUserCode]
	public class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("OneNote2010.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		public static string ButtonCancel
		{
			get { return ResourceManager.GetString("ButtonCancel", resourceCulture); }
		}

		public static string ButtonOk
		{
			get { return ResourceManager.GetString("ButtonOk", resourceCulture); }
		}

		public static string ErrorActionDisabled
		{
			get { return ResourceManager.GetString("ErrorActionDisabled", resourceCulture); }
		}

		public static string ErrorCodeReport
		{
			get { return ResourceManager.GetString("ErrorCodeReport", resourceCulture); }
		}

		public static string ErrorCreatingSectionBody
		{
			get { return ResourceManager.GetString("ErrorCreatingSectionBody", resourceCulture); }
		}

		public static string ErrorCreatingSectionHeader
		{
			get { return ResourceManager.GetString("ErrorCreatingSectionHeader", resourceCulture); }
		}

		public static string ErrorDuringCursorOutput
		{
			get { return ResourceManager.GetString("ErrorDuringCursorOutput", resourceCulture); }
		}

		public static string ErrorDuringOutput
		{
			get { return ResourceManager.GetString("ErrorDuringOutput", resourceCulture); }
		}

		public static string ErrorFileDoesNotExistBody
		{
			get { return ResourceManager.GetString("ErrorFileDoesNotExistBody", resourceCulture); }
		}

		public static string ErrorFileDoesNotExistHeader
		{
			get { return ResourceManager.GetString("ErrorFileDoesNotExistHeader", resourceCulture); }
		}

		public static string ErrorGenericBody
		{
			get { return ResourceManager.GetString("ErrorGenericBody", resourceCulture); }
		}

		public static string ErrorGenericHeader
		{
			get { return ResourceManager.GetString("ErrorGenericHeader", resourceCulture); }
		}

		public static string ErrorInsertingFileBody
		{
			get { return ResourceManager.GetString("ErrorInsertingFileBody", resourceCulture); }
		}

		public static string ErrorInsertingFileHeader
		{
			get { return ResourceManager.GetString("ErrorInsertingFileHeader", resourceCulture); }
		}

		public static string ErrorInsertingImageBody
		{
			get { return ResourceManager.GetString("ErrorInsertingImageBody", resourceCulture); }
		}

		public static string ErrorInsertingImageHeader
		{
			get { return ResourceManager.GetString("ErrorInsertingImageHeader", resourceCulture); }
		}

		public static string ErrorInsertingOutlineBody
		{
			get { return ResourceManager.GetString("ErrorInsertingOutlineBody", resourceCulture); }
		}

		public static string ErrorInsertingOutlineHeader
		{
			get { return ResourceManager.GetString("ErrorInsertingOutlineHeader", resourceCulture); }
		}

		public static string ErrorInvalidNameBody
		{
			get { return ResourceManager.GetString("ErrorInvalidNameBody", resourceCulture); }
		}

		public static string ErrorInvalidNameHeader
		{
			get { return ResourceManager.GetString("ErrorInvalidNameHeader", resourceCulture); }
		}

		public static string ErrorNoActiveSelectionBody
		{
			get { return ResourceManager.GetString("ErrorNoActiveSelectionBody", resourceCulture); }
		}

		public static string ErrorNoActiveSelectionHeader
		{
			get { return ResourceManager.GetString("ErrorNoActiveSelectionHeader", resourceCulture); }
		}

		public static string ErrorNotebookDoesNotExistBody
		{
			get { return ResourceManager.GetString("ErrorNotebookDoesNotExistBody", resourceCulture); }
		}

		public static string ErrorNotebookDoesNotExistHeader
		{
			get { return ResourceManager.GetString("ErrorNotebookDoesNotExistHeader", resourceCulture); }
		}

		public static string ErrorNotInstalledBody
		{
			get { return ResourceManager.GetString("ErrorNotInstalledBody", resourceCulture); }
		}

		public static string ErrorNotInstalledHeader
		{
			get { return ResourceManager.GetString("ErrorNotInstalledHeader", resourceCulture); }
		}

		public static string ErrorObjectDoesNotExist
		{
			get { return ResourceManager.GetString("ErrorObjectDoesNotExist", resourceCulture); }
		}

		public static string ErrorOpeningSectionBody
		{
			get { return ResourceManager.GetString("ErrorOpeningSectionBody", resourceCulture); }
		}

		public static string ErrorOpeningSectionHeader
		{
			get { return ResourceManager.GetString("ErrorOpeningSectionHeader", resourceCulture); }
		}

		public static string ErrorPageDoesNotExistBody
		{
			get { return ResourceManager.GetString("ErrorPageDoesNotExistBody", resourceCulture); }
		}

		public static string ErrorPageDoesNotExistHeader
		{
			get { return ResourceManager.GetString("ErrorPageDoesNotExistHeader", resourceCulture); }
		}

		public static string ErrorPageObjectDoesNotExist
		{
			get { return ResourceManager.GetString("ErrorPageObjectDoesNotExist", resourceCulture); }
		}

		public static string ErrorPageReadOnlyBody
		{
			get { return ResourceManager.GetString("ErrorPageReadOnlyBody", resourceCulture); }
		}

		public static string ErrorPageReadOnlyHeader
		{
			get { return ResourceManager.GetString("ErrorPageReadOnlyHeader", resourceCulture); }
		}

		public static string ErrorPageSectionGroupDoesNotExistBody
		{
			get { return ResourceManager.GetString("ErrorPageSectionGroupDoesNotExistBody", resourceCulture); }
		}

		public static string ErrorPageSectionGroupDoesNotExistHeader
		{
			get { return ResourceManager.GetString("ErrorPageSectionGroupDoesNotExistHeader", resourceCulture); }
		}

		public static string ErrorSectionDoesNotExistBody
		{
			get { return ResourceManager.GetString("ErrorSectionDoesNotExistBody", resourceCulture); }
		}

		public static string ErrorSectionDoesNotExistHeader
		{
			get { return ResourceManager.GetString("ErrorSectionDoesNotExistHeader", resourceCulture); }
		}

		public static string ErrorSectionGroupDoesNotExistBody
		{
			get { return ResourceManager.GetString("ErrorSectionGroupDoesNotExistBody", resourceCulture); }
		}

		public static string ErrorSectionGroupDoesNotExistHeader
		{
			get { return ResourceManager.GetString("ErrorSectionGroupDoesNotExistHeader", resourceCulture); }
		}

		public static string ErrorSectionNotSelectedBody
		{
			get { return ResourceManager.GetString("ErrorSectionNotSelectedBody", resourceCulture); }
		}

		public static string ErrorSectionNotSelectedHeader
		{
			get { return ResourceManager.GetString("ErrorSectionNotSelectedHeader", resourceCulture); }
		}

		public static string ErrorSectionReadOnlyBody
		{
			get { return ResourceManager.GetString("ErrorSectionReadOnlyBody", resourceCulture); }
		}

		public static string ErrorSectionReadOnlyHeader
		{
			get { return ResourceManager.GetString("ErrorSectionReadOnlyHeader", resourceCulture); }
		}

		public static string ErrorSectionUnreachableBody
		{
			get { return ResourceManager.GetString("ErrorSectionUnreachableBody", resourceCulture); }
		}

		public static string ErrorSectionUnreachableHeader
		{
			get { return ResourceManager.GetString("ErrorSectionUnreachableHeader", resourceCulture); }
		}

		public static string MenuOptions
		{
			get { return ResourceManager.GetString("MenuOptions", resourceCulture); }
		}

		public static string MenuSendToCurPage
		{
			get { return ResourceManager.GetString("MenuSendToCurPage", resourceCulture); }
		}

		public static string MenuSendToCursor
		{
			get { return ResourceManager.GetString("MenuSendToCursor", resourceCulture); }
		}

		public static string MenuSendToNewPage
		{
			get { return ResourceManager.GetString("MenuSendToNewPage", resourceCulture); }
		}

		public static string MenuSendToUnfiled
		{
			get { return ResourceManager.GetString("MenuSendToUnfiled", resourceCulture); }
		}

		public static string NewPageDialogLabel
		{
			get { return ResourceManager.GetString("NewPageDialogLabel", resourceCulture); }
		}

		public static string NewPageDialogTitle
		{
			get { return ResourceManager.GetString("NewPageDialogTitle", resourceCulture); }
		}

		public static Bitmap NoteBook
		{
			get { return (Bitmap)ResourceManager.GetObject("NoteBook", resourceCulture); }
		}

		public static Bitmap OpenNoteBook
		{
			get { return (Bitmap)ResourceManager.GetObject("OpenNoteBook", resourceCulture); }
		}

		public static string OptionsWindowExistingPage
		{
			get { return ResourceManager.GetString("OptionsWindowExistingPage", resourceCulture); }
		}

		public static string OptionsWindowInsertAtCursor
		{
			get { return ResourceManager.GetString("OptionsWindowInsertAtCursor", resourceCulture); }
		}

		public static string OptionsWindowInsertHeader
		{
			get { return ResourceManager.GetString("OptionsWindowInsertHeader", resourceCulture); }
		}

		public static string OptionsWindowNewPage
		{
			get { return ResourceManager.GetString("OptionsWindowNewPage", resourceCulture); }
		}

		public static string OptionsWindowsAlwaysInSection
		{
			get { return ResourceManager.GetString("OptionsWindowsAlwaysInSection", resourceCulture); }
		}

		public static string OptionsWindowTitle
		{
			get { return ResourceManager.GetString("OptionsWindowTitle", resourceCulture); }
		}

		public static string OptionsWindowUnfiledNotes
		{
			get { return ResourceManager.GetString("OptionsWindowUnfiledNotes", resourceCulture); }
		}

		public static string OutputDescription
		{
			get { return ResourceManager.GetString("OutputDescription", resourceCulture); }
		}

		public static string OutputName
		{
			get { return ResourceManager.GetString("OutputName", resourceCulture); }
		}

		public static string OutputSuccess
		{
			get { return ResourceManager.GetString("OutputSuccess", resourceCulture); }
		}

		public static Bitmap Page
		{
			get { return (Bitmap)ResourceManager.GetObject("Page", resourceCulture); }
		}

		public static Bitmap Section
		{
			get { return (Bitmap)ResourceManager.GetObject("Section", resourceCulture); }
		}

		public static Bitmap SectionGroup
		{
			get { return (Bitmap)ResourceManager.GetObject("SectionGroup", resourceCulture); }
		}

		public static string SelectorForm_Page_not_found
		{
			get { return ResourceManager.GetString("SelectorForm_Page_not_found", resourceCulture); }
		}

		public static string SelectorForm_Page_Not_Selected
		{
			get { return ResourceManager.GetString("SelectorForm_Page_Not_Selected", resourceCulture); }
		}

		public static string SelectorForm_Please_select_a_new_page
		{
			get { return ResourceManager.GetString("SelectorForm_Please_select_a_new_page", resourceCulture); }
		}

		public static string SelectorForm_Please_select_a_new_section
		{
			get { return ResourceManager.GetString("SelectorForm_Please_select_a_new_section", resourceCulture); }
		}

		public static string SelectorForm_Please_select_a_page_
		{
			get { return ResourceManager.GetString("SelectorForm_Please_select_a_page_", resourceCulture); }
		}

		public static string SelectorForm_Please_select_a_section_
		{
			get { return ResourceManager.GetString("SelectorForm_Please_select_a_section_", resourceCulture); }
		}

		public static string SelectorForm_Section_not_found
		{
			get { return ResourceManager.GetString("SelectorForm_Section_not_found", resourceCulture); }
		}

		public static string SelectorForm_Section_Not_Selected
		{
			get { return ResourceManager.GetString("SelectorForm_Section_Not_Selected", resourceCulture); }
		}
	}
}
