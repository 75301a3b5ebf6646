/*
 * Holds a width and height as strings plus a Valid flag. The default is "0" by "0" and marked
 * invalid.
 */
namespace OneNoteCommon.OneNoteAPI
{
    public class ImageSize
    {
        public ImageSize()
        {
            Width = 0.ToString();
            Height = 0.ToString();
            Valid = false;
        }

        public ImageSize(int width, int height)
        {
            if (width > 0 && height > 0)
            {
                Width = width.ToString();
                Height = height.ToString();
                Valid = true;
            }
            else
            {
                // A zero or negative dimension leaves Width and Height null, not "0".
                Valid = false;
            }
        }

        public bool Valid { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
    }
}
