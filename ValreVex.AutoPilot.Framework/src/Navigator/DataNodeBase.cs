/*
 * Adds a typed payload to a navigator node. The constructor hands the text to NavigatorNodeBase
 * and stores the data, which stays publicly settable, so subclasses read their model through
 * NodeData.
 */
using System.Drawing.Printing;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework.Navigator
{
    public abstract class DataNodeBase<T> : NavigatorNodeBase
    {
        #region Public Fields

        public T NodeData { get; set; }

        #endregion

        #region Constructors and Destructors

        protected DataNodeBase(string text, T nodeData)
            : base(text)
        {
            NodeData = nodeData;
        }

        #endregion
    }
}
