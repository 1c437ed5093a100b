/// <summary>
/// Progress state of one map task.
/// </summary>
public enum TaskState
{
    Unfinished = 0,
    Finished
}
