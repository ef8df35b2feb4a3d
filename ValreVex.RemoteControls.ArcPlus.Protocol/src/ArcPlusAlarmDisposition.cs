namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public enum ArcPlusAlarmDisposition {
      /// <summary>
      /// Values run from 0 in the order listed, so new members go at the end.
      /// </summary>
      Incidental,
      Active,
      Inactive,
      // Another version's name: the condition has cleared (the object model's Incidental).
      Clear = Incidental
   }
}
