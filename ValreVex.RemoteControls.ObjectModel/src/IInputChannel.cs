using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// An input channel whose values can also be plotted on a chart through ChartValue.
    /// </summary>
    public interface IInputChannel : IChannel, IUnitValueProvider
    {
        /// <summary>
        /// For normal update software we use value instead,
        /// chart values are 4 byte instead of 12 and have only the
        /// information required to display on a chart.
        /// </summary>
        float ChartValue { get; }
        string Label { get; }
        event EventHandler<NewChartValueEventArgs> NewChartValue;
    }
}
