/*
 * Builds the mission list for the current location and animates a newly unlocked mission.
 * OnGui3DInit creates one MissionSelectBtn per mission. It marks the mission after the given id as
 * unlocked and the given mission for the side quest cue, then scrolls to the unlocked or last
 * played entry. When that scroll finishes, the cue and the unlock animation play.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class UnlockNewItem : GUI3DScreenParameters 
{
   /// <summary>
   /// The default of -2 matches no index, so neither an unlock nor a side quest cue happens.
   /// </summary>
   public int id =-2;

   public UnlockNewItem() {}

   public UnlockNewItem(int id )
   {
      this.id = id;
   }

}
public class MissionSelectScreen : GUI3DScreenWithParameters<UnlockNewItem>
{
	public UIScrollToSelection uiScrollToSelection;
	public GameObject missionButton;
	public Transform items;

	MissionSelectBtn missionUnlocked;
	[HideInInspector]
	public bool newMissionUnlocked = false;
	private bool unlockedMissionGO = false;

    void Start()
    {
        AnalyticsManager.LogScreen("Missions");
    }

	MissionSelectBtn missionSideQuestUnlocked;
	protected override void OnGui3DInit(UnlockNewItem parameters = null)
	{  
		int actualLocationId = MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings.ActualLocationID;
		Location location = MonoBehaviorSingleton<MissionManager>.Instance.Locations[actualLocationId];
		GameObject actualmission = null;

        LocationProgress locationProgress = MonoBehaviorSingleton<PlayerAccount>.Instance.GetLocationProgress(actualLocationId);

		int nextLocationMissionsCount = 0;
		for (int i = 0; i < location.Missions.Count; i++)
		{
			if (location.Missions[i].unlockNextLocation)
			{
				nextLocationMissionsCount++;
			}
			// Example: id 2 unlocks mission 3, and marks mission 2 for the side quest cue if its
			// secondary objective is not done.
			bool unlock = parameters.id + 1 == i;
			bool sideQuestUnlock = (parameters.id == i) && !locationProgress.Missions[i].SecondaryObjective;

			GameObject newMissionCarousel = (GameObject)Instantiate(this.missionButton);
			newMissionCarousel.GetComponent<MissionSelectBtn>().SetData(location.Missions[i],i ,unlock);

			if (sideQuestUnlock)
				missionSideQuestUnlocked = newMissionCarousel.GetComponent<MissionSelectBtn>();
			
            newMissionCarousel.transform.SetParent(this.items, false);
			if (unlock)
			{
				// Saving the unlocked index as last played also makes it match the last played
				// check further down in the same pass.
				locationProgress.lastMissionIdPlayed = i;
				MonoBehaviorSingleton<PlayerAccount>.Instance.Save();

				this.missionUnlocked = newMissionCarousel.GetComponent<MissionSelectBtn>();
				uiScrollToSelection.SelectGameObject(missionUnlocked.gameObject, 100, 2f);
				uiScrollToSelection.Finished += OnMissionScrollSelected;
				unlockedMissionGO = true;
			}

			if (!MonoBehaviorSingleton<PlayerAccount>.Instance.playerGameState.firstMissionWon && i == 0)
				GetComponent<MissionSelectScreenTutorialContext>().playBtn = newMissionCarousel.GetComponent<MissionSelectBtn>().button2;
			
			if (locationProgress.lastMissionIdPlayed == i)
             	actualmission = newMissionCarousel;
		}

		// Without an unlock, scrolls to the last played mission instead.
		if(!unlockedMissionGO)
			uiScrollToSelection.SelectGameObject(actualmission, 100 , 50f);

		// Each location must hold exactly one mission that unlocks the next location. Any other
		// count is only logged.
		if (nextLocationMissionsCount != 1)
			Debug.LogError("In this location there are "+nextLocationMissionsCount+" missions that unlocks next location. Check mission manager because all locations have to have 1 and only one.");
	}

	/// <summary>
	/// Called when the scroll reaches the unlocked mission. It plays the side quest cue if one was
	/// marked, then the unlock.
	/// </summary>
	private void OnMissionScrollSelected()
	{
		if (missionSideQuestUnlocked != null)
			missionSideQuestUnlocked.EnableSideQuest();

		missionUnlocked.UnlockMission();
		missionUnlocked = null;
	}
}
