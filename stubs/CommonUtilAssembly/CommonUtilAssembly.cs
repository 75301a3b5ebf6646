// Small working replacement for the maker's utility library that the accessory imports: a window handle
// wrapper and a notice window that closes by itself and calls back when clicked.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtilAssembly
{
    public delegate void MyCallback();

    public class Win32HWndWrapper : IWin32Window
    {
        public Win32HWndWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    public static class ToasterWrapper
    {
        /// <summary>
        /// Shows the notice in the corner of the screen for three seconds; a click on it closes it and
        /// calls back.
        /// </summary>
        public static void DisplayToaster(string title, string text, string iconPath, MyCallback callback)
        {
            using (var icon = new Icon(iconPath))
            using (var notice = new Form())
            using (var timer = new Timer { Interval = 3000 })
            {
                var picture = new PictureBox { Image = icon.ToBitmap(), Location = new Point(8, 8), Size = icon.Size };
                var label = new Label { Text = title + "\n" + text, Location = new Point(32, 8), Size = new Size(200, 40) };
                notice.Controls.Add(picture);
                notice.Controls.Add(label);
                notice.FormBorderStyle = FormBorderStyle.None;
                notice.ShowInTaskbar = false;
                notice.TopMost = true;
                notice.StartPosition = FormStartPosition.Manual;
                notice.ClientSize = new Size(240, 56);
                var area = Screen.PrimaryScreen.WorkingArea;
                notice.Location = new Point(area.Right - notice.Width, area.Bottom - notice.Height);
                EventHandler clicked = (sender, e) =>
                {
                    notice.Close();
                    callback();
                };
                notice.Click += clicked;
                label.Click += clicked;
                timer.Tick += (sender, e) => notice.Close();
                timer.Start();
                notice.ShowDialog();
            }
        }
    }
}
