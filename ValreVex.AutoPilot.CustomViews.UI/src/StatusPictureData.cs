/*
 * Holds an on image, an off image and a status channel adaptor on top of the PictureData fields,
 * and both images go through CustomImageConverter when serialized to JSON.
 */
using System.Drawing;
using Newtonsoft.Json;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class StatusPictureData:PictureData
    {
        [JsonConverter(typeof(CustomImageConverter))]
        public Image OnImage { get; set; }

        [JsonConverter(typeof(CustomImageConverter))]
        public Image OffImage { get; set; }
        
        public virtual StatusChannelAdaptor ChannelAdaptor { get; set; }

        public StatusPictureData()
        {
            
        }
    }
}
