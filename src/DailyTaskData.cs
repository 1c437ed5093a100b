/// <summary>
/// One daily task shown by a DailyTaskItemCenter row. No caller reads a member yet.
/// </summary>
public class DailyTaskData
{
}
