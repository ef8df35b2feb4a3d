/*
 * Exposes the application's persisted settings as static properties. Each setter writes through to
 * the settings store and saves only when the new value differs from the stored one. The numbering
 * flag also raises a static event after saving, so subscribers learn of the change.
 */
using System;

namespace ValreVex.AutoPilot.DefaultViews
{
    /// <inheritdoc cref="Properties.Settings"/>
    public static class Settings
    {
        /// <inheritdoc cref="Properties.Settings.RequireControlClick"/>
        public static Boolean RequireControlClick
        {
            get => Properties.Settings.Default.RequireControlClick;
            set
            {
                // Skipping equal values avoids a needless Save call to the settings store.
                if (Properties.Settings.Default.RequireControlClick != value)
                {
                    Properties.Settings.Default.RequireControlClick = value;
                    Properties.Settings.Default.Save();
                }
            }
        }

        /// <inheritdoc cref="Properties.Settings.NumberGscTopToBottom"/>
        public static Boolean NumberGscTopToBottom
        {
            get => Properties.Settings.Default.NumberGscTopToBottom;
            set
            {
                if (Properties.Settings.Default.NumberGscTopToBottom != value)
                {
                    Properties.Settings.Default.NumberGscTopToBottom = value;
                    Properties.Settings.Default.Save();
                    // Raised only after the value is stored and saved, so handlers reading the
                    // property see the new value.
                    OnNumberGscTopToBottomChanged();
                }
            }
        }

        /// <summary>
        /// Raised when the value of <see cref="NumberGscTopToBottom"/> changes.
        /// </summary>
        public static event EventHandler NumberGscTopToBottomChanged;

        private static void OnNumberGscTopToBottomChanged()
        {
            // Null means no handlers are subscribed. The sender is null because the event is
            // static.
            if (NumberGscTopToBottomChanged != null)
            {
                NumberGscTopToBottomChanged.Invoke(null, EventArgs.Empty);
            }
        }
    }
}
