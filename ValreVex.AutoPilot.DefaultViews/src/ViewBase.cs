/*
 * Base user control for views. It holds the IUnit being shown in MyUnit, which only subclasses can
 * set, and a components container created in InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.DefaultViews
{
	public class ViewBase : UserControl
	{
        private System.ComponentModel.IContainer components;

        #region Properties

        public IUnit MyUnit { get; protected set; }

        #endregion // Properties

        #region Constructors

		public ViewBase()
		{
			InitializeComponent();
		}

        #endregion // Constructors

        #region Disposal

        /// <summary>
        /// The container is released only on explicit disposal; when disposing is false, only the
        /// base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion // Disposal

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
	}
}
