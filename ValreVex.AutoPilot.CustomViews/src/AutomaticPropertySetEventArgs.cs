using System;
using System.ComponentModel;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Event Arguments for the AutomaticPropertySet Event
    /// </summary>
    public class AutomaticPropertySetEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the descriptor of the property that was set automatically; the class only stores
        /// what it is given and checks nothing, so it may be null.
        /// </summary>
        PropertyDescriptor m_property;
        /// <summary>
        /// Gets or sets the property.
        /// </summary>
        /// <value>The property.</value>
        public PropertyDescriptor Property
        {
            get
            {
                return m_property;
            }
            set
            {
                m_property = value;
            }
        }

        object m_oldValue;
        /// <summary>
        /// Gets or sets the old value.
        /// </summary>
        /// <value>The old value.</value>
        public object OldValue
        {
            get
            {
                return m_oldValue;
            }
            set
            {
                m_oldValue = value;
            }
        }

        object m_newValue;
        /// <summary>
        /// Gets or sets the new value.
        /// </summary>
        /// <value>The new value.</value>
        public object NewValue
        {
            get
            {
                return m_newValue;
            }
            set
            {
                m_newValue = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomaticPropertySetEventArgs"/> class.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        public AutomaticPropertySetEventArgs(PropertyDescriptor property, object oldValue, object newValue)
        {
            // Values are stored exactly as passed, with no comparison, so OldValue and NewValue
            // can be equal or both null and handlers must cope with that.
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
