/*
 * A panel that turns on double buffering when constructed, to reduce flicker while painting.
 */
using System.Windows.Forms;

namespace ValreVex.Core.UI.Design
{
  public class DoubleBufferedPanel : Panel
  {
    public DoubleBufferedPanel()
    {
      DoubleBuffered = true;
    }
  }
}
