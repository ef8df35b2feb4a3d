/*
 * Base class for navigator tree nodes built on the Infragistics UltraTreeNode. The constructor
 * sets the displayed text. Whenever Infragistics calls the added-to-collection hook, the base
 * handler runs first and then the abstract SetIcon, so subclasses choose their icon once the node
 * is inside a tree.
 */
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Framework.Navigator
{
    public abstract class NavigatorNodeBase : Infragistics.Win.UltraWinTree.UltraTreeNode
    {
        #region Public Properties

        public int Position { get; set; }

        #endregion

        #region Constructors and Destructors

        protected NavigatorNodeBase(string text)
        {
            Text = text;
        }

        #endregion

        #region Public Methods and Operators

        public virtual void HandleExpandChange()
        {
        }

        public abstract void SetIcon();

        #endregion

        #region Methods

        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnAddedToCollection(primaryCollection);
            SetIcon();
        }

        protected void AddLeftImage(object image)
        {
            AddImage(image, LeftImages);
        }

        protected void AddRightImage(object image)
        {
            AddImage(image, RightImages);
        }

        /// <summary>
        /// Null images are skipped, so callers can pass an optional image without checking it
        /// first.
        /// </summary>
        private static void AddImage(object image, Infragistics.Win.UltraWinTree.ImagesCollection collection)
        {
            if (image != null)
            {
                collection.Add(image);
            }
        }

        #endregion
    }
}
