/*
 * Email settings that hold a settable list of email lists as strings.
 */
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface IEmail
    {
        List<string> EmailLists { get; set; }
    }
}
