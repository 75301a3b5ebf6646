/*
 * Asks for a page title: the text box gets focus on load, and OK copies its text into PageName and
 * closes with a true result.
 */
using System.Windows;


namespace OneNoteCommon.Dialogs
{
    /// <summary>
    /// Interaction logic for NewPageDialog.xaml
    /// </summary>
    public partial class NewPageDialog : Window
    {
        public string PageName { get; set; }

        public NewPageDialog()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            PageTitleTextBox.Focus();
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            PageName = PageTitleTextBox.Text;
            // If the window is closed without OK, PageName stays null.
            DialogResult = true;
            Close();
        }
    }
}
