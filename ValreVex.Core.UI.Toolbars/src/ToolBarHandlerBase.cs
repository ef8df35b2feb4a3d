/*
 * Routes clicks on an UltraToolbarsManager to handler methods chosen by tool key. The base
 * constructor builds a key-to-delegate map from its own attributed methods and subscribes to
 * ToolClick. Subclasses can add more entries through RegisterToolbarHandler. Each click runs the
 * matching handler under a wait cursor, then calls Toggle so the subclass can refresh tool state.
 * The collection lets many handlers be toggled together.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Collections.Generic;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.Core.UI.Toolbars
{
    public interface IToolBarHandler
    {
        void Toggle();
    }

    public abstract class ToolBarHandlerBase<T> : IToolBarHandler where T : Form
    {
        public abstract void Toggle();

        public T MyForm { get; private set; }

        private Dictionary<String, EventHandler<ToolClickEventArgs>> m_handlers = new Dictionary<string, EventHandler<ToolClickEventArgs>>();

        public UltraToolbarsManager MyToolBar { get; private set; }

        protected Boolean IgnoreClicks { get; set; }

        protected ToolBarHandlerBase(T myForm, UltraToolbarsManager myToolBar)
        {
            MyForm = myForm;

            MyToolBar = myToolBar;
            // GetType gives the runtime subclass, but GetMethods returns only public methods, so
            // attributed handlers must be public to be found.
            foreach (MethodInfo m in GetType().GetMethods())
            {
                foreach (ToolBarHandlerAttribute a in m.GetCustomAttributes(typeof(ToolBarHandlerAttribute), true))
                {
                    // Binds the named method to this instance; a key registered twice, by
                    // attribute or RegisterToolbarHandler, makes Dictionary.Add throw.
                    m_handlers.Add(a.Key, (EventHandler<ToolClickEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<ToolClickEventArgs>), this, m.Name));
                }
            }
            // Subscribed last, so no click can arrive before the map is filled.
            MyToolBar.ToolClick += new ToolClickEventHandler(MyToolbar_ToolClick);
        }

        protected virtual void BeforeToolClick() { }

        protected void RegisterToolbarHandler(String key,EventHandler<ToolClickEventArgs> handler)
        {
            if (key == null) throw new ArgumentNullException("key");
            if (handler == null) throw new ArgumentNullException("handler");

            m_handlers.Add(key,handler);
        }

        private void MyToolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Skips everything, including BeforeToolClick and the cursor change, while set.
            if (IgnoreClicks) return;
            BeforeToolClick();
            MyForm.Cursor = Cursors.WaitCursor;
            try
            {

                if (m_handlers.ContainsKey(e.Tool.Key))
                {

                    m_handlers[e.Tool.Key].Invoke(sender, e);

                    // Reached only when the handler returns without throwing.
                    Toggle();

                }
                else
                {
                    MessageBox.Show(MyForm, "Not supported.", MyForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // An exception from the handler or Toggle is logged and not rethrown; finally
                // restores the cursor either way.
                ApplicationLog.WriteEntry(ex, "Error in toolbar handler.");
            }
            finally
            {
                MyForm.Cursor = Cursors.Default;
            }
        }

    }

    /// <summary>
    /// Toggle visits handlers in insertion order.
    /// </summary>
    public sealed class ToolBarHandlerCollection : Collection<IToolBarHandler>
    {
        public void Toggle()
        {
            foreach (IToolBarHandler handler in this)
            {
                handler.Toggle();
            }
        }
    }
}
