using Microsoft.Office.Interop.OneNote;

namespace OneNoteCommon.OneNoteAPI
{
    public class API
    {
        public API()
        {
            Notebooks = new NoteBooks();
        }

        public NoteBooks Notebooks { get; set; }

        /// <summary>
        /// Set only after a successful lookup of the selected page; otherwise it keeps its earlier
        /// value.
        /// </summary>
        public string PageInsertedOn { get; set; }
        public string PageId { get; set; }

        /// <summary>
        /// Insert an image at the cursor.
        /// Returns true if an image is inserted.
        /// Returns false if no page selected or error inserting.
        /// pageSelected is true in page selected and inserted OR if
        /// there's a page selected and the image couldn't be inserted
        /// </summary>
        public bool InsertImageAtCursor(string fileLocation, out bool pageSelected)
        {
            // Placeholder object; it is replaced when a selected page is found.
            Page page = new Page();
            if (GetSelectedPage(ref page))
            {
                pageSelected = true;
                PageInsertedOn = page.Name;
                PageId = page.Id;
                return page.AddPictureAtCursor(fileLocation);
            }
            else
            {
                pageSelected = false;
                return false;
            }
        }

        /// <summary>
        /// Inserts an image at the end of the selected page
        /// </summary>
        public void InsertImageAtEnd(string fileLocation)
        {
            // The insert result is ignored here, and nothing happens when no page is selected.
            Page page = new Page();
            if (GetSelectedPage(ref page))
            {
                PageInsertedOn = page.Name;
                page.AddPictureAtEnd(fileLocation);
                PageId = page.Id;
            }
        }

        /// <summary>
        /// Inserts an image on a new, untitled page in the Unfiled Notes section.
        /// Returns false if there is no such section or the insert fails.
        /// </summary>
        public bool addImageInUnfNotes(string fileLocation)
        {
            Section section = Notebooks.UnfiledNotes;
            if (section == null)
            {
                return false;
            }

            PageInsertedOn = section.Name;
            return section.AddImageOnNewPage("", fileLocation);
        }

        /// <summary>
        /// Follows the selected notebook, then its selected section (including sections inside
        /// groups), then that section's selected page.
        /// </summary>
        private bool GetSelectedPage(ref Page page)
        {
            NoteBook notebook = new NoteBook();
            if (Notebooks.GetSelectedNotebook(ref notebook))
            {
                Section section = new Section();
                if (notebook.GetSelectedSection(ref section))
                {
                    return section.GetSelectedPage(ref page);
                }
            }

            return false;
        }

        public void openPage(string ID)
        {
            ApplicationClass oneNote = new ApplicationClass();
            oneNote.NavigateTo(ID);
        }
    }
}
