/*
 * Exposes an event for when authorization is required and a way to write an auth code.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ISupportsAuthCode
    {
        event EventHandler<AuthorizationRequiredEventArgs> AuthorizationRequired;

        void WriteAuthCode(string authCode);
    }
}
