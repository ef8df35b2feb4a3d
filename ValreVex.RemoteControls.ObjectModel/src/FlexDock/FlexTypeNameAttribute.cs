using ValreVex.Core;
using System;

namespace ValreVex.RemoteControls.ObjectModel.FlexDock
{
    /// <summary>
    /// Custom attribute used to mark any type that will support 
    /// Flex Dock. This attribute specifies the name
    /// etched on every Flex Dock enabled product.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class FlexTypeNameAttribute : Attribute, IDefinesConstructorDictionaryKey<string>
    {
        /// <summary>
        /// Create a new Flex Dock Type Name Attribute.
        /// </summary>
        /// <param name="key">The registered flex product name.</param>
        public FlexTypeNameAttribute(string key)
        {
            DictionaryKey = key;
        }

        /// <summary>
        /// The registered flex product name.
        /// </summary>
        public string DictionaryKey { get; private set; }

        /// <summary>
        /// Read the FlexTypeName from the attribute if found.
        /// </summary>
        /// <param name="value">The item that may or may not have a flex type name.</param>
        /// <returns>The FlexTypeName attached to the item.</returns>
        /// <exception cref="ArgumentNullException">Thrown if value is null.</exception>
        public static string ReadFlexTypeName(object value)
        {
            // ReadFlexTypeName returns an empty string, not null, when the object's type carries
            // no FlexTypeNameAttribute.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            string flexTypeName = "";
            // Because the attribute is declared with Inherited = false, a subclass does not report
            // its base class's name even though inherit is true here.
            Object[] flexVendorTypeAttributes = value.GetType().GetCustomAttributes(typeof(FlexTypeNameAttribute), true);
            if (flexVendorTypeAttributes != null && flexVendorTypeAttributes.Length > 0)
            {
                // AllowMultiple = false, so there is at most one attribute and the first entry is
                // the only one.
                flexTypeName = ((FlexTypeNameAttribute)flexVendorTypeAttributes[0]).DictionaryKey;
            }

            return flexTypeName;
        }
    }
}
