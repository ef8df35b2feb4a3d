/*
 * Months are numbered 1 to 12, unlike the 0-based month keys in FlowchartCalendar.
 */
namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
	public enum MonthOfTheYear
	{
		January = 1,
		February,
		March,
		April,
		May,
		June,
		July,
		August,
		September,
		October,
		November,
		December
	}
}
