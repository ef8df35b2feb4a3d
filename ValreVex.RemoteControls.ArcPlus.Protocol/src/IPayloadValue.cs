/*
 * A writable payload element that also reports its Size.
 */
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public interface IPayloadValue : IWritable {
      int Size { get; }
   }
}
