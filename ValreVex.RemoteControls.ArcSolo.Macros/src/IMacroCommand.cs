using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Defines a single command line that is part of an ArcSolo macro.
    /// </summary>
    public interface IMacroCommand : ICloneable
    {
        /// <summary>
        /// Gets a byte array that represents a block of data that itself represents
        /// the type of command with all of its parameters.
        /// </summary>
        /// <returns>A byte array that represents a block of data that itself represents
        /// the type of command with all of its parameters.</returns>
        byte[] GetBytes();

        /// <summary>
        /// Gets a clone of the object to which this command applies.
        /// </summary>
        IUnit GetUnit();

        /// <summary>
        /// Gets a parameter matching the given name, or null if one is not found.
        /// </summary>
        /// <param name="parameterType">The name of the parameter.</param>
        /// <returns>A parameter matching the given name, or null if one is not found</returns>
        IMacroParameter FindParameter(ParameterType parameterType);

        /// <summary>
        /// Gets an IList of all the parameters for this type of command.
        /// </summary>
        IList<IMacroParameter> Parameters { get; }

        /// <summary>
        /// Gets a value from a list of types of macro commands.
        /// </summary>
        MacroCommandType CommandType { get; }

        /// <summary>
        /// Gets a reference to the macro to which this command belongs.
        /// </summary>
        ArcSoloMacro MyMacro { get; }

        /// <summary>
        /// Gets or sets a unique value used to order the commands in a macro and as
        /// a unique id in the relational database of each command types.
        /// </summary>
        int LineNumber { get; set; }
    }
}
