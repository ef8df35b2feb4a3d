/*
 * Plain data record adding a selected MapName to PictureData's fields.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class MapData : PictureData
    {
        public virtual MapName MapName
        {
            get;
            set;
        }
    }
}
