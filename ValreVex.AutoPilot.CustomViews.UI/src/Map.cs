using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using ValreVex.AutoPilot.CustomViews.UI;
using System.Drawing.Imaging;
using ValreVex.Core.UI.Design;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.RemoteControls.ArcSolo;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Class which renders a map of one of a variety of available options.
    /// </summary>
    [HideProperty("Image")]
    [HideProperty("SizeMode")]
    [System.Drawing.ToolboxBitmap(typeof(Map), "ToolboxIcons.Map.ico")]
    [ToolboxName("Map")]
    [CategorizedToolboxItem("General")]
    public class Map : Picture
    {
        #region Constructors

        /// <summary>
        /// Create a new instance of this class.
        /// </summary>
        public Map()
        {
            // Goes through the setter, so the default map image loads during construction.
            ResetMapName();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The type of map to display.
        /// </summary>
        [Category("Appearance"),
         DisplayName("Map"),
         Description("The name of the map to display.")]
        public virtual MapName MapName
        {
            get
            {
                return m_mapName;
            }
            set
            {
                m_mapName = value;
                // Every assignment reloads the image from embedded resources, even if the value
                // has not changed.
                SetMap();
            }
        }

        /// <summary>
        /// Gets the default <see cref="MapName"/>.
        /// </summary>
        protected virtual MapName GetDefaultMapName()
        {
            return MapName.UnitedStates;
        }

        /// <summary>
        /// Resets the <see cref="MapName"/> to its default value.
        /// </summary>
        protected void ResetMapName()
        {
            this.MapName = this.GetDefaultMapName();
        }

        /// <summary>
        /// Determines if the <see cref="MapName"/> differs from the default and needs to be serialized.
        /// </summary>
        /// <returns>Whether the <see cref="MapName"/> differs from the default and needs to be serialized.</returns>
        protected bool ShouldSerializeMapName()
        {
            return this.MapName != this.GetDefaultMapName();
        }

        /// <summary>
        /// Gets the default <see cref="SizeMode"/>.
        /// </summary>
        public override PictureBoxSizeMode GetDefaultSizeMode()
        {
            return PictureBoxSizeMode.Zoom;
        }

        /// <summary>
        /// Gets the default <see cref="CVBorderStyle"/>.
        /// </summary>
        public override CVBorderStyle GetDefaultBorderStyle()
        {
            return CVBorderStyle.None;
        }

        /// <summary>
        /// Overrides <see cref="System.Windows.Forms.PictureBox.DefaultSize"/> to return a custom value.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(400, 400);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the map WMF file resource and sets it as the image to be displayed.
        /// </summary>
        protected void SetMap()
        {
            // The resource name follows the enum member name, so renaming a MapName member breaks
            // loading its map unless the resource is renamed too.
            string resourceName = "Maps." + this.MapName.ToString() + ".wmf";

            try
            {
                Assembly currentAssembly = Assembly.GetExecutingAssembly();
                // The resource is found relative to the namespace of this.GetType(), so a derived
                // class in another namespace looks for a different name; any failure leaves the
                // current Image in place.
                this.Image = System.Drawing.Image.FromStream(currentAssembly.GetManifestResourceStream(this.GetType(), resourceName));
            }
            catch { }
        }

        #endregion

        private MapName m_mapName;
    }
}
