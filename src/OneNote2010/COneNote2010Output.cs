/*
 * Sends one captured image into OneNote as a TechSmith output module, choosing one of three insert
 * modes from OneNoteSettings. Output takes the first file and runs InsertAtCursor, InsertInNewPage
 * or PromptForPage. It turns any exception into a failed result whose message is picked from the
 * last eight characters of the exception text. Each insert method builds its own API object and
 * returns a result whose open action is a closure over that API and an id copied into a local. The
 * constructor sets the OneNote XML namespace and the settings folder, so both are in place before
 * any settings or API use.
 */
using OneNoteCommon;
using OneNoteCommon.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using TechSmith.ExtensibilityFramework.Plugins;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using OneNote2010.Properties;
using OneNoteCommon.OneNoteAPI;

namespace OneNote2010
{
    public class COneNote2010Output : TechSmithOutput
    {
        /// <summary>
        /// Both static values are assigned here so they are set before the host calls ShowOptions,
        /// GetMenu or Output on this module.
        /// </summary>
        public COneNote2010Output(TechSmithPlugin plugin, TechSmith.ExtensibilityFramework.IAppContextProvider appContextProvider, string moduleId) : base(plugin, appContextProvider, moduleId)
        {
            // Register namespace for serialization purposes
            OneNoteNamespace.NameSpace = "http://schemas.microsoft.com/office/onenote/2010/onenote";
            // Get Preference Stuffs Loaded
            OneNoteSettings.SetPreferencesDir(SettingsDirectory);
        }

        public override bool CanCancel
        {
            get { return true; }
        }
        public override bool CanReportProgress
        {
            get { return false; }
        }
        public override bool CanShowOptions
        {
            get { return true; }
        }
        /// <summary>
        /// Output depends on this, because it reads only the first file of each call.
        /// </summary>
        public override bool CanOutputMultiple { get { return false; } }

        public override bool HasMenu
        {
            get { return true; }
        }

        public override OutputThreadingMode ThreadingMode
        {
            get { return OutputThreadingMode.MultiFile; }
        }

        public override IEnumerable<FileFormat> SupportedFileFormats
        {
            get { return new List<FileFormat>() { FileFormat.Png, FileFormat.Jpg, FileFormat.Gif, FileFormat.Bmp, FileFormat.Tif }; }
        }

        public override void ShowOptions()
        {
            OptionsWindow optionsWindow = new OptionsWindow();
            // Setting Owner to the host's parent window handle keeps the WPF dialog modal over the
            // host.
            new WindowInteropHelper(optionsWindow).Owner = PluginContext.GetParentWindowHwnd();
            optionsWindow.ShowDialog();
        }

        /// <summary>
        /// The three send items run OneNoteSettings selector methods as delegates, and the Options
        /// item runs ShowOptions. Only the Options item uses the Always timing; the send items use
        /// WhenMenuOpens.
        /// </summary>
        public override List<IOutputMenuItem> GetMenu()
        {
            return new List<IOutputMenuItem>() 
            { 
                new ButtonOutputMenuItem(Resources.MenuSendToCursor, OneNoteSettings.SelectInsertAtCursor, MenuItemOutputTiming.WhenMenuOpens),
                new ButtonOutputMenuItem(Resources.MenuSendToCurPage, OneNoteSettings.SelectPromptForPage, MenuItemOutputTiming.WhenMenuOpens),
                new ButtonOutputMenuItem(Resources.MenuSendToNewPage, OneNoteSettings.SelectInsertInNewPage, MenuItemOutputTiming.WhenMenuOpens),
                new SeparatorOutputMenuItem(),
                new ButtonOutputMenuItem(Resources.MenuOptions, ShowOptions, MenuItemOutputTiming.Always)
            };
        }


        protected override IEnumerable<OutputResultInfo> Output(IEnumerable<TechSmith.ExtensibilityFramework.Plugins.FileMetadata> files, IOutputListener listener, CancellationToken cancelToken)
        {
            // At least one file is required, since First throws on an empty sequence and this call
            // sits outside the try.
            TechSmith.ExtensibilityFramework.Plugins.FileMetadata captured = files.First();
            try
            {
                OutputResultInfo ret;
                // The flags are tested in a fixed order, so if several are set, cursor insert wins
                // over new page, which wins over prompt. With none set, the call fails with the
                // error-report text.
                if (OneNoteSettings.InsertAtCursor)
                {
                    ret = InsertAtCursor(captured);
                }
                else if (OneNoteSettings.InsertInNewPage)
                {
                    ret = InsertInNewPage(captured);
                }
                else if (OneNoteSettings.PromptForPage)
                {
                    ret = PromptForPage(captured);
                }
                else
                {
                    ret = new OutputResultInfo{Result = OutputResult.Failed, Message = Resources.ErrorCodeReport};
                }
                return new List<OutputResultInfo>{ret};
            }
            catch (Exception e)
            {
                // The last eight characters of the exception message are lowercased and matched
                // against this table, so a message ending in "8004200A" matches case "8004200a".
                // Three cases append their own code to the report text, and any other ending gets
                // the generic message.
                switch(e.Message.Substring(e.Message.Length - 8).ToLower())
                {
                    case "80042002": return FailedResult(Resources.ErrorCreatingSectionBody);
                    case "80042003": return FailedResult(Resources.ErrorOpeningSectionBody);
                    case "80042004": return FailedResult(Resources.ErrorSectionDoesNotExistBody);
                    case "80042005": return FailedResult(Resources.ErrorPageDoesNotExistBody);
                    case "80042006": return FailedResult(Resources.ErrorFileDoesNotExistBody);
                    case "80042007": return FailedResult(Resources.ErrorInsertingImageBody);
                    case "8004200a": return FailedResult(Resources.ErrorPageDoesNotExistBody);
                    case "8004200b": return FailedResult(Resources.ErrorSectionReadOnlyBody);
                    case "8004200c": return FailedResult(Resources.ErrorPageReadOnlyBody);
                    case "8004200d": return FailedResult(Resources.ErrorInsertingOutlineBody);
                    case "8004200e": return FailedResult(Resources.ErrorCodeReport + " (Error #0x8004200e)");
                    case "80042011": return FailedResult(Resources.ErrorSectionGroupDoesNotExistBody);
                    case "80042012": return FailedResult(Resources.ErrorPageSectionGroupDoesNotExistBody);
                    case "80042013": return FailedResult(Resources.ErrorNoActiveSelectionBody);
                    case "80042014": return FailedResult(Resources.ErrorCodeReport + " (Error #0x80042014)");
                    case "80042015": return FailedResult(Resources.ErrorNotebookDoesNotExistBody);
                    case "80042016": return FailedResult(Resources.ErrorInsertingFileBody);
                    case "80042017": return FailedResult(Resources.ErrorInvalidNameBody);
                    case "80042018": return FailedResult(Resources.ErrorSectionGroupDoesNotExistBody);
                    case "8004201b": return FailedResult(Resources.ErrorSectionUnreachableBody);
                    case "8004201c": return FailedResult(Resources.ErrorCodeReport + " (Error #0x8004201c)");
                    default: return FailedResult(Resources.ErrorGenericBody);
                }
            }
        }

        /// <summary>
        /// Wraps one failed result in a list, the shape Output returns from its catch block.
        /// </summary>
        private static IEnumerable<OutputResultInfo> FailedResult(string message)
        {
            return new List<OutputResultInfo> { new OutputResultInfo { Result = OutputResult.Failed, Message = message } };
        }

        /// <summary>
        /// Inserts at the current cursor through a new API object. On failure, the readOnly flag
        /// set by the API picks between the general and the cursor-specific error text, and neither
        /// failure offers an open action.
        /// </summary>
        private OutputResultInfo InsertAtCursor(TechSmith.ExtensibilityFramework.Plugins.FileMetadata file)
        {
            API oneNoteApi = new API();
            string filepath = file.FilePath;
            bool readOnly;
            if (!oneNoteApi.InsertImageAtCursor(filepath, out readOnly))
            {
                if (readOnly)
                {
                    return new OutputResultInfo { Result = OutputResult.Failed, Message = Resources.ErrorDuringOutput, OpenOutputDestinationAction = null };
                }
                else
                {
                    return new OutputResultInfo { Result = OutputResult.Failed, Message = Resources.ErrorDuringCursorOutput, OpenOutputDestinationAction = null };
                }
            }
            else
            {
                // The page id is kept in a local, so each open action goes to its own output's
                // page even after later outputs on this instance.
                string id = oneNoteApi.PageId;
                return new OutputResultInfo { Result = OutputResult.Success, Message = Resources.OutputSuccess, OpenOutputDestinationAction = () => { oneNoteApi.openPage(id); } };
            }
        }

        /// <summary>
        /// When AlwaysInSection is on, this asks for a page name and inserts into the section
        /// stored in settings. Otherwise it hands the file path to a section selector dialog and
        /// takes the section id it returns. The result starts as Success, but every path below sets
        /// it again.
        /// </summary>
        private OutputResultInfo InsertInNewPage(TechSmith.ExtensibilityFramework.Plugins.FileMetadata file)
        {
            API oneNoteApi = new API();
            string filepath = file.FilePath;
            string text = null;
            OutputResult result = OutputResult.Success;
            Action action = null;
            if (OneNoteSettings.AlwaysInSection)
            {
                NewPageDialog newPageDialog = new NewPageDialog();
                new WindowInteropHelper(newPageDialog).Owner = PluginContext.GetParentWindowHwnd();
                // ShowDialog returns bool?, so comparing to true treats both false and null as a
                // cancel, which gives a Cancelled result with no message or action.
                if (newPageDialog.ShowDialog() == true)
                {
                    Section section = new Section();
                    // GetSection fills the section passed by ref. A false return means the stored
                    // SectionId was not resolved, and that is reported as a general output error.
                    if (oneNoteApi.Notebooks.GetSection(ref section, OneNoteSettings.SectionId))
                    {
                        if (!section.AddImageOnNewPage(newPageDialog.PageName, filepath))
                        {
                            text = Resources.ErrorDuringOutput;
                            result = OutputResult.Failed;
                        }
                        else
                        {
                            // The id is read from the API after the page is added and copied into
                            // a local, so the open action keeps this value.
                            string id = oneNoteApi.PageId;
                            text = Resources.OutputSuccess;
                            result = OutputResult.Success;
                            action = () => { oneNoteApi.openPage(id); };
                        }
                    }
                    else
                    {
                        text = Resources.ErrorDuringOutput;
                        result = OutputResult.Failed;
                    }
                }
                else
                {
                    result = OutputResult.Cancelled;
                }
            }
            else
            {
                // This branch makes no insert call itself. The file path goes to the dialog, and
                // success is judged only by the dialog result.
                SelectorDialog sectionSelector = new SelectorDialog(oneNoteApi.Notebooks, filepath, false, false);
                bool? dialogResult = null;
                // The loop repeats only while ShowDialog returns null, so a true or false answer
                // ends it after one pass.
                while (dialogResult == null)
                {
                    new WindowInteropHelper(sectionSelector).Owner = PluginContext.GetParentWindowHwnd();
                    dialogResult = sectionSelector.ShowDialog();
                    if (dialogResult == true)
                    {
                        string id = sectionSelector.SectionId;
                        text = Resources.OutputSuccess;
                        result = OutputResult.Success;
                        // Copying the API into a local declared inside the loop gives the closure
                        // its own variable, so a later reassignment of oneNoteApi does not change
                        // which API object opens the page.
                        API nextApi = oneNoteApi;
                        action = () => { nextApi.openPage(id); };
                    }
                    else
                    {
                        oneNoteApi = new API();
                        sectionSelector = new SelectorDialog(oneNoteApi.Notebooks, filepath, true, false);
                        text = null;
                        // On a false answer the result becomes Cancelled, and any earlier message
                        // or action is cleared.
                        result = OutputResult.Cancelled;
                        action = null;
                    }
                }
            }
            return new OutputResultInfo { Result = result, Message = text, OpenOutputDestinationAction = action };
        }


        /// <summary>
        /// Works like the selector branch of InsertInNewPage, but the dialog is built with its
        /// third argument true from the start. The open action uses the page id the dialog returns
        /// rather than a section id.
        /// </summary>
        private OutputResultInfo PromptForPage(TechSmith.ExtensibilityFramework.Plugins.FileMetadata file)
        {
            API oneNoteApi = new API();
            string filepath = file.FilePath;
            SelectorDialog sectionSelector = new SelectorDialog(oneNoteApi.Notebooks, filepath, true, false);
            bool? dialogResult = null;
            string text = null;
            OutputResult result = OutputResult.Success;
            Action action = null;
            // HasValue is false only for null, so this loop also ends after the first true or
            // false answer.
            while (!dialogResult.HasValue)
            {
                new WindowInteropHelper(sectionSelector).Owner = PluginContext.GetParentWindowHwnd();
                dialogResult = sectionSelector.ShowDialog();
                if (dialogResult != true)
                {
                    oneNoteApi = new API();
                    sectionSelector = new SelectorDialog(oneNoteApi.Notebooks, filepath, true, false);
                    text = null;
                    result = OutputResult.Cancelled;
                    action = null;
                }
                else
                {
                    string id = sectionSelector.PageId;
                    result = OutputResult.Success;
                    text = Resources.OutputSuccess;
                    // This is the same per-iteration copy as in InsertInNewPage, so the action
                    // keeps the API that was in use when the page was chosen.
                    API nextApi = oneNoteApi;
                    action = () => { nextApi.openPage(id); };
                }
            }
            return new OutputResultInfo { Result = result, Message = text, OpenOutputDestinationAction = action };
        }
    }
}
