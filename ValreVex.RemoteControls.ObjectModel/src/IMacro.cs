using ValreVex.RemoteControls.ObjectModel.Macros;
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Macros are configurable programs/scripts which execute on remote devices.
    /// </summary>
    public interface IMacro : IUnitValueProvider
    {
        /// <summary>
        /// The zero based number of this macro/script.
        /// </summary>
        int MacroNumber { get; set; }

        /// <summary>
        /// The human friendly name of the macro
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// True if running, false if not.
        /// </summary>
        bool Running { get; }

        /// <summary>
        /// The canned status for this macro.
        /// </summary>
        SimpleMacroStatus SimpleStatus { get; }

        /// <summary>
        /// True if the unit has configuration data and status for this macro.
        /// </summary>
        bool Online { get; }

        /// <summary>
        /// Exposes an event which is raised when there is new information about the execution status of the macro.
        /// </summary>
        event EventHandler<StatusChangedEventArgs> StatusChanged;

        /// <summary>
        /// Run the macro if not running.
        /// Has no affect otherwise.
        /// </summary>
        void Run();

        /// <summary>
        /// Stop the macro if running.
        /// Has no affect otherwise.
        /// </summary>
        void Stop();
    }
}
