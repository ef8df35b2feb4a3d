/*
 * Holds settings objects and forwards RefreshData and CreateDefaultData to each item in collection
 * order; an empty collection does nothing. Clone copies only the collection object itself.
 */
using System;
using System.Collections.ObjectModel;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>Represents a collection of settings.</summary>
    public class ArcPlusSettingsCollection<T> : Collection<T>, ICloneable where T : ArcPlusSettings
    {
        public void RefreshData()
        {
            // go through each setting, invoking RefreshData
            using (System.Collections.Generic.IEnumerator<T>
                enumerator = this.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.RefreshData();
                }
            }
        }

        public void CreateDefaultData()
        {
            // go through each setting, invoking CreateDefaultData
            using (System.Collections.Generic.IEnumerator<T>
                enumerator = this.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.CreateDefaultData();
                }
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Collection&lt;T&gt; keeps its items in an inner list, so a memberwise copy shares that
        /// list and the settings objects with the original; adding or removing through either one
        /// shows in both.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
