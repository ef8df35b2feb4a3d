using System;
using System.Collections.Generic;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	/// <summary>
	/// One sample of a trend: a value and the time it was read.
	/// </summary>
	public class LinearRegressionPoint
	{
		public LinearRegressionPoint(float value, DateTime time)
		{
			Value = value;
			Time = time;
		}

		public float Value { get; private set; }

		public DateTime Time { get; private set; }
	}

	/// <summary>
	/// Least-squares line through samples; Slope is the change of value per second.
	/// </summary>
	public class LinearRegressionCalculator
	{
		public double Slope { get; private set; }

		public void Calculate(IList<LinearRegressionPoint> points)
		{
			Slope = 0;
			if (points == null || points.Count < 2)
			{
				return;
			}
			DateTime start = points[0].Time;
			double sumX = 0, sumY = 0, sumXY = 0, sumXX = 0;
			foreach (LinearRegressionPoint point in points)
			{
				double x = (point.Time - start).TotalSeconds;
				sumX += x;
				sumY += point.Value;
				sumXY += x * point.Value;
				sumXX += x * x;
			}
			int n = points.Count;
			double denominator = (n * sumXX) - (sumX * sumX);
			if (denominator != 0)
			{
				Slope = ((n * sumXY) - (sumX * sumY)) / denominator;
			}
		}
	}
}
