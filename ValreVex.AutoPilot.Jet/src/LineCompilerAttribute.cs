using System;

namespace ValreVex.AutoPilot.Jet {

    /// <summary>
    /// Marks a method as being able to compile the specified object type into byte code.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class LineCompilerAttribute : Attribute {

        /// <summary>
        /// The <see cref="Type"/> of object the method is able to compile.
        /// </summary>
        public Type ObjectType { get; private set; }

        /// <summary>
        /// Creates a new instance of <see cref="LineCompilerAttribute"/>.
        /// </summary>
        public LineCompilerAttribute(Type objectType) {
            // The type is matched against the settings object's runtime type, not the flowchart
            // object's type.
            ObjectType = objectType;
        }

    }
}
