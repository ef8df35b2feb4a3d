/*
 * Base for nodes whose data is a file path. The display text is the file name without its
 * extension, renaming is passed to the form along with the path, and each subclass decides how it
 * is deleted.
 */
using System.IO;

using ValreVex.AutoPilot.Framework.Navigator;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// A Navigator Node that holds a path a file;
    /// </summary>
    abstract class FileNodeBase : DataNodeBase<string>, IDeletableNode, IRenamableNode
    {
        #region New Abstract Member

        public abstract void Delete(MainForm form);

        #endregion New Abstract Member

        #region Constructors

        /// <summary>
        /// Example: the path Views\Plant.xml gives the text "Plant".
        /// </summary>
        protected FileNodeBase(string path) : base(Path.GetFileNameWithoutExtension(path), path) { }

        #endregion Constructors

        #region IRenamableNode Members

        public void Rename(MainForm form)
        {
            form.RenameFile(NodeData);
        }

        #endregion IRenamableNode Members
    }
}
