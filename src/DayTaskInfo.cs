/// <summary>
/// Pairs a daily task's reference row with a time value, both stored as given.
/// </summary>
public class DayTaskInfo
{
	public DayTaskInfo(RefDayTask _refDayTask, int _dayTaskTime)
	{
		this.refDayTask = _refDayTask;
		this.dayTaskTime = _dayTaskTime;
	}

	public RefDayTask refDayTask;

	public int dayTaskTime;
}
