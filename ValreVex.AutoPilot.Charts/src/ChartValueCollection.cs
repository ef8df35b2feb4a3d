/*
 * List of chart points with helpers that ChartCacheLine uses to average samples, copy points and
 * bulk-load points.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ValreVex.AutoPilot.Charts
{
    public class ChartValueCollection : Collection<IChartValue>
    {
        #region Internal Methods

        /// <summary>
        /// Averages the values of the non-null entries; for example, 10 and 20 give 15, and an
        /// empty collection gives 0. Value is cast to float, which relies on ChartCacheLine adding
        /// only non-null values to its sample collection.
        /// </summary>
        internal float GetAverageValue()
        {
            float sum = 0.0f;
            int count = 0;

            foreach (IChartValue value in this)
            {
                if (value != null)
                {
                    sum += (float)value.Value;
                    count++;
                }
            }

            if (count > 0)
            {
                return sum / count;
            }
            else
            {
                return 0.0f;
            }
        }

        /// <summary>
        /// Returns clones, so changing a returned point leaves the collection's own point
        /// unchanged. Every entry must be non-null for Clone to be called.
        /// </summary>
        internal IChartValue[] ToArray()
        {
            IChartValue[] copyArray = new IChartValue[this.Count];

            for (int i = 0; i < Count; i++)
            {
                copyArray[i] = (IChartValue)this[i].Clone();
            }

            return copyArray;
        }
        #endregion //Internal Methods

        #region Public Methods

        // Let's make essential things more public
        public void AddRange(IEnumerable<IChartValue> items)
        {
            // Throws before adding anything when items is null; otherwise items are added in
            // order, duplicates included.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            foreach (IChartValue item in items)
            {
                this.Add(item);
            }
        }
        #endregion //Public Methods
    }
}
