/*
 * Controls missions for the game scene: Awake reads the MissionsMode flag set by the menu, then
 * resets every mission and activates only the selected one. Task changes go through the active
 * Mission, reached by Mission.Instance, and SetProgress shows mission text that stays visible for
 * three seconds and fades out over one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionManager : MonoBehaviour
{
    private static MissionManager instance;
    public static MissionManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MissionManager>();
            }
            return instance;
        }
    }

    public TaskType[] availableTasks;
    public Mission currentMission;
    public Mission[] allMission;
   
    public int selectedMisionStack;
    public Text missionName;
    public Text pauseMissionName;
    public Text anountKilledText;
    public GameObject arrow;
    private Coroutine missionInfoFadeCoroutine;

    public bool missionMode;
    void Awake()
    {
        missionMode = PlayerPrefs.GetInt("MissionsMode") == 1;
        if ( !missionMode )
        {
            pauseMissionName.text = "Free play";
        }
        OpenRiseMission();
    }

    void Start ()
    {
		AdsControl.Instance.lastFreeModeAds = Time.realtimeSinceStartup;
    }

    void Update()
    {
    }

	public void OpenRiseMission()
	{
		// The stored index picks the one mission left active and must lie within allMission; a
		// missing key gives 0.
		int index = PlayerPrefs.GetInt("Riseizable_RiseAbillity_selected");
		foreach (var mission in allMission)
		{
			mission.gameObject.SetActive(false);
			var newMission  = mission.gameObject.GetComponent<Mission>();
			// Each mission's saved task index is zeroed and its tasks reset, so the selected
			// mission starts from its first task.
			PlayerPrefs.SetInt("Mission_" + mission.name + "_progress", 0);
			Debug.Log(mission.name + " allMission[i].name");
			for (int i = 0; i < newMission.tasks.Count; i++)
			{
				newMission.tasks[i].ResetProgress();
			}
		}
		allMission[index].gameObject.SetActive(true);
	}

    public void Restart ()
    {
        if ( !missionMode )
        {
            return;
        }

        Mission.Instance.Restart();
    }

	public void NextLevelMission()
	{
		// Resets tasks from index 1, then reopens the selected mission; Mission.Instance is looked
		// up afterwards, so it resolves to whichever mission is active then, and NextTask saves
		// index 0 and activates its first task.
		for (int i = 1; i < Mission.Instance.tasks.Count; i++)
		{
			Mission.Instance.tasks[i].ResetProgress();
		}
		OpenRiseMission();
		Mission.Instance.currentTask = 0;
		Mission.Instance.NextTask();
	}

    public void Reset()
    {
        if (!missionMode)
        {
            return;
        }
        
        for (int i = 1; i < Mission.Instance.tasks.Count; i++)
        {
            Mission.Instance.tasks[i].ResetProgress();
        }

        Mission.Instance.currentTask = 0;
        Mission.Instance.NextTask();
    }

    public void SetProgress (string _missionName, string _progress)
    {
        if ( !missionMode )
        {
            return;
        }

        missionName.text = _missionName;
        pauseMissionName.text = _missionName;
        anountKilledText.text = _progress;

        // Stopping the running fade restarts the full three-second display on every progress
        // update.
        if (missionInfoFadeCoroutine != null)
        {
            StopCoroutine(missionInfoFadeCoroutine);
        }

        this.missionInfoFadeCoroutine = this.StartCoroutine(this.MissionInfoFadeCoroutine());
    }

    private IEnumerator MissionInfoFadeCoroutine()
    {
        Color color = Color.white;
        missionName.color = color;
        
        yield return new WaitForSeconds(3f);
        
        var time = Time.realtimeSinceStartup;
        // Alpha falls linearly over one real-time second: 0.25 s in it is 0.75. The wait before it
        // uses scaled time.
        while (time + 1 > Time.realtimeSinceStartup)
        {
            color.a = time + 1 - Time.realtimeSinceStartup;
            missionName.color = color;
            yield return null;
        }
        
        color.a = 0;
        missionName.color = color;
    }
}
