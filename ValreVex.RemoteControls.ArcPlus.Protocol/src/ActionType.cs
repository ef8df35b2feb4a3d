/*
 * Action types with display text in their Description attributes; None is 0xff so it stays outside
 * the 0-7 run that numbers Raise through ResetTimer in order.
 */
using System.ComponentModel;

namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public enum ActionType {
      [Description("None")] None = 0xff,
      [Description("Raise Channel" )] Raise = 0,
      [Description("Lower Channel" )] Lower,
      [Description("Start Macro" )] StartMacro,
      [Description("Stop Macro" )] StopMacro,
      [Description("Take Capture" )] TakeCapture,
      [Description("Start Timer" )] StartTimer,
      [Description("Stop Timer" )] StopTimer,
      [Description("Reset Timer" )] ResetTimer
   }
}
