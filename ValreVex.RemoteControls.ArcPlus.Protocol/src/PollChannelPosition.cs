/*
 * Maps three poll channel fields, type, index and data, to positions 0, 1 and 2.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public enum PollChannelPosition {
      Type = 0,
      Index = 1,
      Data = 2
   }
}
