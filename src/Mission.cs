/*
 * Runs one mission's task list: in mission mode Start can add a generated task, restores the saved
 * task index and activates that task, and in every mode it spawns five bosses. Progress forwards
 * counts to the current task, and NextTask either saves and activates the current task or hands
 * over to MissionManager once the index is past the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mission : MonoBehaviour
{
    private static Mission instance;
    public static Mission Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Mission>();
            }
            else if (!instance.gameObject.activeInHierarchy)
            {
                instance = FindObjectOfType<Mission>();
            }
            return instance;
        }
    }

    public bool generate;

    public List<Task> tasks;

    public int currentTask;

    GamePrefabs gamePrefabs;

    public static bool Progress(TaskType progressType, int count)
    {
        if (!MissionManager.Instance.missionMode)
        {
            return false;
        }

        // False outside mission mode or when currentTask is past the last task; otherwise the
        // current task's SetProgress decides.
        return Instance.currentTask < Instance.tasks.Count && Instance.tasks[Instance.currentTask].SetProgress(progressType, count);
    }

    void Start()
    {
        if (MissionManager.Instance.missionMode)
        {
            gamePrefabs = GamePrefabs.Instance;
            if (generate)
            {
                Generate();
            }

            currentTask = PlayerPrefs.GetInt("Mission_" + name + "_progress");

            tasks[currentTask].Activate();
        }

        SpawnBosses();
    }

    public void Restart ()
    {
        PlayerPrefs.SetInt("Mission_" + name + "_progress", 0);
        Debug.Log(name + " name");
    }

    void SpawnBosses ()
    {
        List<Transform> spawnsUsed = new List<Transform>();
        // Picks five distinct spawn points by redrawing any already used, and places a random boss
        // prefab at each.
        for (int i = 0; i < 5; ++i)
        {
            Transform item = GamePointsManager.Instance.bossSpawns.RandomItem();

            while (spawnsUsed.Contains(item))
            {
                item = GamePointsManager.Instance.bossSpawns.RandomItem();
            }

            spawnsUsed.Add(item);

            Instantiate(GamePrefabs.Instance.bosses.RandomItem(), item.position, Quaternion.identity);
        }
    }

    void Generate()
    {
        int difficulty = PlayerPrefs.GetInt("difficulty", 1);

        TaskType lastSpawnWaveType = TaskType.None;

        TaskType thisSpawnWaveType = TaskType.None;
        while (thisSpawnWaveType == TaskType.None || thisSpawnWaveType == lastSpawnWaveType)
        {
            thisSpawnWaveType = MissionManager.Instance.availableTasks.RandomItem();
        }

        // The second argument is the integer square root of the stored difficulty: 1 gives 1, 10
        // gives 3.
        tasks.Add(new Task(thisSpawnWaveType, (int)Mathf.Sqrt(difficulty)));
        lastSpawnWaveType = thisSpawnWaveType;
    }

    public void NextTask()
    {
        if (currentTask >= tasks.Count)
        {
            Debug.Log("НЕЕЕ  ДДДОООЖЖЖЖННООО  БББЫЫЫТТТЬЬЬ  ");
            MissionManager.Instance.NextLevelMission();
        }
        else
        {
            PlayerPrefs.SetInt("Mission_" + name + "_progress", currentTask);
            tasks[currentTask].Activate();
        }
    }
}
