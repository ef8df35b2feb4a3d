using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Defines the Editor Site class.
    /// </summary>
    public class EditorSite : ISite, IDictionaryService
    {
        /// <summary>
        /// Site given to a component placed in the editor. It also acts as that component's own
        /// IDictionaryService store, separate for each site.
        /// </summary>
        private IEditor m_editor;
        private Dictionary<object, object> m_dictionary = new Dictionary<object, object>();

        /// <summary>
        /// Gets the component associated with the Site.
        /// </summary>
        public IComponent Component { get; private set; }

        /// <summary>
        /// Gets the container for this site.
        /// </summary>
        public IContainer Container
        {
            get
            {
                // The editor itself is the container of every component sited here.
                return m_editor;
            }
        }

        /// <summary>
        /// Gets whether or not the component is in design mode.
        /// </summary>
        public bool DesignMode
        {
            get
            {
                // Components sited here always see design mode, whatever process hosts them.
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the name for this Site.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorSite"/> class.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="editor">The editor.</param>
        /// <param name="name">The name.</param>
        public EditorSite(IComponent component, IEditor editor, string name)
        {
            if (editor == null)
            {
                throw new ArgumentNullException("editor");
            }

            // The component is stored as given; only the editor is required.
            Component = component;
            m_editor = editor;
            Name = name;
        }

        /// <summary>
        /// Returns the requested service, if available.
        /// </summary>
        /// <param name="serviceType">Service type that has been requested.</param>
        /// <returns>Returns the requested service object if available, otherwise null.</returns>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(ISite))
            {
                // The site answers for itself as ISite and IDictionaryService, and every other
                // request goes to the editor.
                return this;
            }
            else if (serviceType == typeof(IDictionaryService))
            {
                return this;
            }

            return m_editor.GetEditorService(serviceType);
        }

        /// <summary>
        /// Gets the value associated with the specified key from a Dictionary.
        /// The scope of the dictionary will be to the designer instance that implements
        /// this interface, so each designer has its own dictionary that other designers can not
        /// see.
        /// </summary>
        /// <param name="key">The key of the value to return.</param>
        /// <returns>The value of the entry with the specified key, null if the key does not exist.</returns>
        public object GetValue(object key)
        {
            // A missing key yields null, so a stored null value and an absent key look the same.
            // Dictionary throws on a null key.
            if (!m_dictionary.ContainsKey(key))
            {
                return null;
            }

            return m_dictionary[key];
        }

        /// <summary>
        /// Adds a value to this Dictionary, or sets the key to this value if the key already
        /// exists.
        /// The scope of the dictionary will be to the designer instance that implements
        /// this interface, so each designer has its own dictionary that other designers can not
        /// see.
        /// </summary>
        /// <param name="key">The key to whose value will be set.</param>
        /// <param name="value">The value to set the key to.</param>
        public void SetValue(object key, object value)
        {
            // Overwrites an existing entry, so a duplicate key never reaches Dictionary.Add, which
            // would throw.
            if (m_dictionary.ContainsKey(key))
            {
                m_dictionary[key] = value;
                return;
            }

            m_dictionary.Add(key, value);
        }

        /// <summary>
        /// Gets the key whose associated value equal value.
        /// </summary>
        public object GetKey(object value)
        {
            object key = null;

            // Compares with ==, which for object operands is reference identity, so a separate
            // boxed value that is equal does not match. The first hit in dictionary enumeration
            // order wins, and the result is null if there is none.
            foreach (KeyValuePair<object, object> kvp in m_dictionary)
            {
                if (kvp.Value == value)
                {
                    key = kvp.Key;
                    break;
                }
            }

            return key;
        }
    }
}
