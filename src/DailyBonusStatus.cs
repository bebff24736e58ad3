/// <summary>
/// todayDay is the 0-based day of the 5-day strip; nowNextDay is true while today's gift is unclaimed.
/// </summary>
public class DailyBonusStatus {
	public bool nowNextDay;
	public int todayDay;
}
