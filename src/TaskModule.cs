using System.Collections.Generic;

/// <summary>
/// The map tasks of Task.xml and the player's progress on them, kept while the program runs, plus the
/// counters of the current battle.
/// </summary>
public class TaskModule
{
    private static TaskModule instance;

    public static TaskModule Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TaskModule();
            }
            return instance;
        }
    }

    public int ScenePoints { get; set; }
    public int SceneGolds { get; set; }
    public int SceneHurtDmg { get; set; }

    private List<MapTaskData> mapTasks;
    private Dictionary<int, List<TaskData>> tasksByMap = new Dictionary<int, List<TaskData>>();

    /// <summary>
    /// The map's row (an empty one for an unknown map), its missions in file order and one task per
    /// mission at the same index.
    /// </summary>
    public void GetDataByScene(int mapID, out MapTaskData mapTask, out List<TaskData> tasks, out List<MissionData> missions)
    {
        mapTask = GetMapTask(mapID);
        missions = mapTask.Missions;
        tasks = GetTasks(mapID);
    }

    public int GetFinishedTaskNum(int mapID)
    {
        return GetTasks(mapID).FindAll(t => t.State == TaskState.Finished).Count;
    }

    public int GetSceneTaskNum(int mapID)
    {
        return GetMapTask(mapID).Missions.Count;
    }

    private MapTaskData GetMapTask(int mapID)
    {
        if (mapTasks == null)
        {
            mapTasks = StaticGameData.Load<List<MapTaskData>>("Task", "MapTaskTable");
        }
        return mapTasks.Find(m => m.MapID == mapID) ?? new MapTaskData();
    }

    private List<TaskData> GetTasks(int mapID)
    {
        List<TaskData> tasks;
        if (!tasksByMap.TryGetValue(mapID, out tasks))
        {
            tasks = new List<TaskData>();
            foreach (MissionData mission in GetMapTask(mapID).Missions)
            {
                tasks.Add(new TaskData { MissionID = mission.ID });
            }
            tasksByMap[mapID] = tasks;
        }
        return tasks;
    }
}
