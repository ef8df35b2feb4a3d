namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// An application with a splash screen.
  /// </summary>
  public interface ISplashScreen
  {
    /// <summary>
    /// Updates the splash screen with information and advances the progress bar.
    /// </summary>
    /// <param name="str">The title string of the splash screen.</param>
    void UpdateSplashScreen(string str);
  }
}
