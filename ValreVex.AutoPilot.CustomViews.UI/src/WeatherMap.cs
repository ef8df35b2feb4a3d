using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Saved settings for a weather map: the region and whether the animated loop is used.
    /// </summary>
    public class WeatherMapData : WebPictureData
    {
        #region Properties

        /// <summary>
        ///     Gets/sets the region of the US to show in the map.
        /// </summary>
        public WeatherMapRegion MapRegion
        {
            get;
            set;
        }

        /// <summary>
        ///     Loops the radar image.
        /// </summary>
        public bool Loop
        {
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    ///     Shows a weather map from http://radar.weather.gov.
    /// </summary>
    [CategorizedToolboxItem("General")]
    [HideProperty("Username")]
    [HideProperty("Password")]
    [ToolboxBitmap(typeof(WeatherMap), "ToolboxIcons.WeatherMap.ico"), ToolboxName("Weather Map")]
    public class WeatherMap : WebPicture
    {
        private WeatherMapRegion m_region;

        private bool m_loop;

        #region New Properties

        /// <summary>
        ///     Gets/sets the region of US to show in the weather map.
        /// </summary>
        [Category("Picture")]
        [Description("Region of the US to show in the weather map.")]
        [DisplayName("Region")]
        public WeatherMapRegion MapRegion
        {
            get
            {
                return m_region;
            }

            set
            {
                m_region = value;
                // The Url follows the region together with the current Loop value.
                Url = GetUrl(value, Loop);
                InvalidateEx();
            }
        }

        /// <summary>
        ///     Returns the default MapRegion.
        /// </summary>
        /// <returns>An element in the WeatherMapRegion enum.</returns>
        public virtual WeatherMapRegion GetDefaultMapRegion()
        {
            return WeatherMapRegion.National;
        }

        /// <summary>
        ///     Resets the MapRegion to its default value.
        /// </summary>
        public void ResetMapRegion()
        {
            MapRegion = GetDefaultMapRegion();
        }

        /// <summary>
        ///     Returns a value indicating whether or not the MapRegion property should be persisted.
        /// </summary>
        /// <returns>True if the value should be persisted; otherwise false.</returns>
        public bool ShouldSerializeMapRegion()
        {
            return MapRegion != GetDefaultMapRegion();
        }

        /// <summary>
        ///     Gets/sets whether or not the map is looped.
        /// </summary>
        [Category("Picture")]
        [Description("Loops the radar image.")]
        public bool Loop
        {
            get
            {
                return m_loop;
            }

            set
            {
                m_loop = value;
                // The Url follows the current MapRegion together with the new Loop value.
                Url = GetUrl(MapRegion, value);
                InvalidateEx();
            }
        }

        /// <summary>
        ///     Returns the default Loop.
        /// </summary>
        /// <returns>A bool value.</returns>
        public virtual bool GetDefaultLoop()
        {
            return false;
        }

        /// <summary>
        ///     Resets the Loop to its default value.
        /// </summary>
        public void ResetLoop()
        {
            Loop = GetDefaultLoop();
        }

        /// <summary>
        ///     Returns a value indicating whether or not the Loop property should be persisted.
        /// </summary>
        /// <returns>True if the value should be persisted; otherwise false.</returns>
        public bool ShouldSerializeLoop()
        {
            return Loop != GetDefaultLoop();
        }

        /// <summary>
        ///     Returns the default SizeMode.
        /// </summary>
        /// <returns>An element in the PictureBoxSizeMode enum.</returns>
        public override PictureBoxSizeMode GetDefaultSizeMode()
        {
            return PictureBoxSizeMode.Zoom;
        }

        /// <summary>
        ///     Returns the default Url value.
        /// </summary>
        /// <returns>A string value.</returns>
        public override string GetDefaultUrl()
        {
            // Built from the defaults so it equals the Url the constructor sets: the National
            // still image.
            return GetUrl(GetDefaultMapRegion(), GetDefaultLoop());
        }

        #endregion

        protected override Size DefaultSize
        {
            get
            {
                return new Size(600, 571);
            }
        }

        /// <summary>
        ///     Returns the default RefreshRate value.
        /// </summary>
        /// <returns>An int value.</returns>
        public override int GetDefaultRefreshRate()
        {
            // The same refresh rate is used for the still image and the loop.
            return 600;
        }

        /// <summary>
        ///     Creates a new weather map.
        /// </summary>
        public WeatherMap()
        {
            ResetMapRegion();
            ResetLoop();
        }

        #region Methods

        /// <summary>
        /// Builds the image path from the folder for still or loop, the region name, an optional
        /// loop suffix and ".gif". Example: Northeast with loop gives .../Loop/northeast_loop.gif.
        /// A region not listed gets no name part.
        /// </summary>
        private static string GetUrl(WeatherMapRegion region, bool loop)
        {
            var ret = "http://radar.weather.gov/ridge/Conus/";
            ret += loop ? "Loop/" : "RadarImg/";

            switch (region)
            {
                case WeatherMapRegion.National:
                    // National uses its own names in both modes and takes no suffix after the
                    // switch.
                    ret += loop ? "NatLoop_Small" : "latest_Small";
                    break;

                case WeatherMapRegion.Northeast:
                    ret += "northeast";
                    break;

                case WeatherMapRegion.Alaska:
                    ret += "alaska";
                    break;

                case WeatherMapRegion.PacificNorthwest:
                    ret += "pacnorthwest";
                    break;

                case WeatherMapRegion.NorthRockies:
                    ret += "northrockies";
                    break;

                case WeatherMapRegion.UpperMississippi:
                    ret += "uppermissvly";
                    break;

                case WeatherMapRegion.CentralGreatLakes:
                    ret += "centgrtlakes";
                    break;

                case WeatherMapRegion.Hawaii:
                    ret += "hawaii";
                    break;

                case WeatherMapRegion.PacificSouthwest:
                    ret += "pacsouthwest";
                    break;

                case WeatherMapRegion.SouthernRockies:
                    ret += "southrockies";
                    break;

                case WeatherMapRegion.SouthernPlains:
                    ret += "southplains";
                    break;

                case WeatherMapRegion.SouthernMississippi:
                    ret += "southmissvly";
                    break;

                case WeatherMapRegion.Southeast:
                    ret += "southeast";
                    break;
            }

            if (loop && region != WeatherMapRegion.National)
            {
                // Alaska and Hawaii take "Loop" as the suffix; other regions take "_loop".
                if (region == WeatherMapRegion.Alaska || region == WeatherMapRegion.Hawaii)
                {
                    ret += "Loop";
                }
                else
                {
                    ret += "_loop";
                }
            }

            ret += ".gif";

            return ret;
        }
        #endregion
    }
}
