/*
 * Declares the ordered states of an alias write, from OpenPort through SetAlias to Done.
 */
namespace ValreVex.RemoteControls.Gsc
{
    public enum AliasWriterState
    {
        OpenPort,
        FindLocalUnit,
        RequestEncryptionKey,
        LogOn,
        CheckPassword,
        ReadAlias,
        SetAlias,
        Done
    }
}
