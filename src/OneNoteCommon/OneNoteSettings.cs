/*
 * Keeps the insert mode and default section in a Preferences object held by a PreferencesManager
 * for Settings.XML in a given folder, and exposes them through static properties.
 * SetPreferencesDir must run before any other member, because each one dereferences the manager.
 * OptionsWindow reads these properties, switches the mode through the Select methods and then
 * calls WriteXmlSettings.
 */
using System.IO;
using OutputUtils;

namespace OneNoteCommon
{
    /// <summary>
    /// Saved insert mode. The Select methods keep exactly one of PromptForPage, InsertAtCursor,
    /// InsertInUnfiled and InsertInNewPage true; a new instance defaults to a new page.
    /// </summary>
    public class Preferences
    {
        public Preferences()
        {
        }

        public bool PromptForPage { get; set; }

        public bool InsertAtCursor { get; set; }

        public bool InsertInUnfiled { get; set; }

        public bool InsertInNewPage { get; set; } = true;

        /// <summary>
        /// Unset section values are empty strings rather than null.
        /// </summary>
        public string SectionName { get; set; } = "";
        public string SectionId { get; set; } = "";

        /// <summary>
        /// When true, OptionsWindow refuses to save without a section name.
        /// </summary>
        public bool AlwaysInSection { get; set; }
    }

    internal static class OneNoteSettings
    {
        private const string XmlFileName = "Settings.XML";

        /// <summary>
        /// Null until SetPreferencesDir runs. Any earlier use of the members below throws
        /// NullReferenceException.
        /// </summary>
        private static PreferencesManager<Preferences> _prefManager;

        public static bool PromptForPage
        {
            get { return _prefManager.Preferences.PromptForPage; }
            // Setting a single flag does not clear the others. Only the Select methods keep the
            // modes exclusive.
            set { _prefManager.Preferences.PromptForPage = value; }
        }

        public static bool InsertAtCursor
        {
            get { return _prefManager.Preferences.InsertAtCursor; }
            set { _prefManager.Preferences.InsertAtCursor = value; }
        }

        public static bool InsertInUnfiled
        {
            get { return _prefManager.Preferences.InsertInUnfiled; }
            set { _prefManager.Preferences.InsertInUnfiled = value; }
        }

        public static bool InsertInNewPage
        {
            get { return _prefManager.Preferences.InsertInNewPage; }
            set { _prefManager.Preferences.InsertInNewPage = value; }
        }

        public static bool AlwaysInSection
        {
            get { return _prefManager.Preferences.AlwaysInSection; }
            set { _prefManager.Preferences.AlwaysInSection = value; }
        }

        public static string SectionName
        {
            get { return _prefManager.Preferences.SectionName; }
            set { _prefManager.Preferences.SectionName = value; }
        }

        public static string SectionId
        {
            get { return _prefManager.Preferences.SectionId; }
            set { _prefManager.Preferences.SectionId = value; }
        }

        public static void SetPreferencesDir(string xmlDir)
        {
            // Calling this again replaces the manager, and the previous in-memory preferences are
            // no longer reached from here.
            _prefManager = new PreferencesManager<Preferences>(Path.Combine(xmlDir, XmlFileName));
        }

        public static void WriteXmlSettings()
        {
            // The property setters and Select methods only change the in-memory Preferences
            // object. Changes are handed to the manager here.
            _prefManager.Write();
        }

        /// <summary>
        /// The four Select methods set all four mode flags so the modes stay mutually exclusive.
        /// </summary>
        public static void SelectInsertAtCursor()
        {
            _prefManager.Preferences.InsertAtCursor = true;
            _prefManager.Preferences.PromptForPage = false;
            _prefManager.Preferences.InsertInUnfiled = false;
            _prefManager.Preferences.InsertInNewPage = false;
        }

        public static void SelectPromptForPage()
        {
            _prefManager.Preferences.InsertAtCursor = false;
            _prefManager.Preferences.PromptForPage = true;
            _prefManager.Preferences.InsertInUnfiled = false;
            _prefManager.Preferences.InsertInNewPage = false;
        }

        public static void SelectInsertInNewPage()
        {
            _prefManager.Preferences.InsertAtCursor = false;
            _prefManager.Preferences.PromptForPage = false;
            _prefManager.Preferences.InsertInUnfiled = false;
            _prefManager.Preferences.InsertInNewPage = true;
        }

        /// <summary>
        /// No radio button in OptionsWindow maps to this mode, so that window can neither show it
        /// nor switch to it.
        /// </summary>
        public static void SelectInsertInUnfiled()
        {
            _prefManager.Preferences.InsertAtCursor = false;
            _prefManager.Preferences.PromptForPage = false;
            _prefManager.Preferences.InsertInUnfiled = true;
            _prefManager.Preferences.InsertInNewPage = false;
        }
    }
}
