/*
 * Wraps one IApplicationEvent in an EventArgs; its property is set only by the constructor,
 * without null checks.
 */
using System;

namespace ValreVex.Core.ApplicationEvents {
    public class ApplicationEventEventArgs : EventArgs {
        public IApplicationEvent ApplicationEvent { get; private set; }

        public ApplicationEventEventArgs(IApplicationEvent applicationEvent) {
            ApplicationEvent = applicationEvent;
        }
    }
}
