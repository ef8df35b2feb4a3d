/*
 * Declares an empty public class with no state or behavior.
 */
namespace RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Only the default parameterless constructor exists.
    /// </summary>
    public class Class1
    {
    }
}
