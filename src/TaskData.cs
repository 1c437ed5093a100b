/// <summary>
/// The player's progress on one map task.
/// </summary>
public class TaskData
{
    public int MissionID;
    public int Arg;
    public TaskState State;
}
