namespace ValreVex.Core.IO
{
    /// <summary>
    /// The settings a site connects with (see ConnectionSettingsBase).
    /// </summary>
    public interface IConnectionSettings
    {
    }
}
