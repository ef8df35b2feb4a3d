/*
 * Declares a single parameterless Popup call for implementers to supply.
 */
namespace ValreVex.AutoPilot.Framework
{
    public interface IPopupManager
    {
        void Popup();
    }
}
