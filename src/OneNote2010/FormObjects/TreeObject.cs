namespace OneNote2010.FormObjects
{
    using System.Windows.Forms;

    /// <summary>
    /// Tree node that records its kind and the API object it stands for.
    /// </summary>
    public class TreeObject : TreeNode
    {
        public string NodeText { get; set; }

        public string ObjectType { get; set; }

        /// <summary>
        /// True when the node was built with an Item: in the selector forms, sections and pages.
        /// </summary>
        public bool ContainsObject
        {
            get
            {
                return Item != null;
            }
        }

        /// <summary>
        /// A Section or a Page for nodes built by the selector forms. Null for notebooks and section groups.
        /// </summary>
        public object Item { get; set; }

        public TreeObject(string name, string objectType)
            : base(name)
        {
            NodeText = name;
            ObjectType = objectType;
        }

        public TreeObject(string name, string objectType, int imageIndex, int selectedImageIndex)
            : base(name, imageIndex, selectedImageIndex)
        {
            NodeText = name;
            ObjectType = objectType;
        }

        public TreeObject(string name, string objectType, object item)
            : this(name, objectType)
        {
            Item = item;
        }

        public TreeObject(string name, string objectType, int imageIndex, int selectedImageIndex, object item)
            : this(name, objectType, imageIndex, selectedImageIndex)
        {
            Item = item;
        }
    }
}
