namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// Character used to separate values in a log line.
  /// </summary>
  public enum ValueSeparator
  {
    /// <summary>
    /// Use commas (&quot;,&quot;) to separate values.
    /// </summary>
    Comma,
    /// <summary>
    /// Use tabs (&quot;\t&quot;) to separate values.
    /// </summary>
    Tab
  }
}
