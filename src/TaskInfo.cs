/// <summary>
/// Holds a task's id and status from JSON, with its RefTasks looked up by that id.
/// </summary>
public class TaskInfo
{
	public TaskInfo(JsonValue _json)
	{
		this.taskID = _json.Get("TaskId").GetInt();
		this.taskStatus = _json.Get("TaskStatus").GetInt();
		this.refTasks = BaseRefDataSingleton<RefTasksList>.Instance.GetRefTasksById(this.taskID);
	}

	public int taskID;

	public int taskStatus;

	public RefTasks refTasks;
}
