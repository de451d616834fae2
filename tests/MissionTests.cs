/*
 * Tests mission selection, task progress and the restart and reset buttons through PlayerPrefs and
 * the mission UI. Keys are stored before LoadGame so the game reads them at startup. The saved
 * rise selection decides which mission object is active, and Mission_<name>_progress holds the
 * saved task. LoadGame(true) plays missions, while LoadGame(false) is free play, where progress
 * never counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : EngineTest
{
    [Fact]
    public void TheRiseMissionIsTheOnlyOneActiveAndItsTasksCountShowAndAdvance()
    {
        PlayerPrefs.SetInt("Riseizable_RiseAbillity_selected", 1);
        PlayerPrefs.SetInt("Mission_Mission1_progress", 1);
        LoadGame(true);
        MissionManager manager = MissionManager.Instance;
        Assert.Equal(new[] { false, true, false }, manager.allMission.Select(m => m.gameObject.activeSelf).ToArray());
        Mission mission = Mission.Instance;
        Assert.Equal("Mission1", mission.name);
        Assert.Equal(0, mission.currentTask);
        Assert.Equal("Kill 1", manager.missionName.text);
        Assert.Equal("0/1", manager.anountKilledText.text);
        // After 4.5 s the mission title has faded to alpha 0. Completing a task below brings it
        // back to full alpha.
        Frames(4.5f);
        Assert.Equal(0f, manager.missionName.color.a);

        // A task type that does not match the current task returns false and leaves the counter
        // unchanged.
        Assert.False(Mission.Progress(TaskType.None, 1));
        Assert.Equal("0/1", manager.anountKilledText.text);
        Assert.True(Mission.Progress(TaskType.Kill, 1));
        Assert.Equal(1, mission.currentTask);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission_Mission1_progress"));
        Assert.Equal("Kill 2", manager.missionName.text);
        Assert.Equal(1f, manager.missionName.color.a);

        // Moving the enemy to (30, 0, 2) and running one second raises the counter to 1/2 without
        // calling Progress. The counter shows kills against the task's required amount.
        Animal boss = Object.FindObjectsOfType<Animal>().First(a => a.side == Animal.Side.Enemie);
        boss.transform.position = new Vector3(30f, 0f, 2f);
        Frames(1f);
        Assert.Equal("1/2", manager.anountKilledText.text);
        // Finishing the last task wraps currentTask back to 0. The mission stays active, and its
        // title and counter restart at Kill 1 and 0/1.
        Assert.True(Mission.Progress(TaskType.Kill, 1));
        Assert.Equal(0, mission.currentTask);
        Assert.True(mission.gameObject.activeSelf);
        Assert.Equal("Kill 1", manager.missionName.text);
        Assert.Equal("0/1", manager.anountKilledText.text);
    }

    [Fact]
    public void AGeneratedMissionAddsOneTask()
    {
        LoadGame(true);
        // With no rise selected, Mission0 is used. It ends up with three tasks, and the third is a
        // Kill task.
        Assert.Equal("Mission0", Mission.Instance.name);
        Assert.Equal(3, Mission.Instance.tasks.Count);
        Assert.Equal(TaskType.Kill, Mission.Instance.tasks[2].type);
    }

    [Fact]
    public void RestartClearsTheSavedTaskAndResetStartsOver()
    {
        PlayerPrefs.SetInt("Riseizable_RiseAbillity_selected", 2);
        LoadGame(true);
        Mission.Progress(TaskType.Kill, 1);
        Click("RestartButton");
        // Restart clears the saved progress to 0 but leaves the in-memory currentTask at 1 until
        // the reset button is pressed.
        Assert.Equal(0, PlayerPrefs.GetInt("Mission_Mission2_progress"));
        Assert.Equal(1, Mission.Instance.currentTask);
        Click("ResetMissionButton");
        Assert.Equal(0, Mission.Instance.currentTask);
        Assert.Equal("Kill 1", MissionManager.Instance.missionName.text);
    }

    [Fact]
    public void FreePlayCountsNothingAndRestartAndResetDoNothing()
    {
        LoadGame(false);
        Assert.Equal("Free play", MissionManager.Instance.pauseMissionName.text);
        Assert.False(Mission.Progress(TaskType.Kill, 1));
        Assert.Equal("", MissionManager.Instance.missionName.text);
        // In free play, both buttons must leave the preset stored progress and currentTask exactly
        // as they were.
        PlayerPrefs.SetInt("Mission_Mission0_progress", 1);
        Mission.Instance.currentTask = 1;
        Click("RestartButton");
        Click("ResetMissionButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Mission_Mission0_progress"));
        Assert.Equal(1, Mission.Instance.currentTask);
    }
}
