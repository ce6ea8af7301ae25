/*
 * Drives one entry in the mission list. It shows a mission's name, objectives and photo, its
 * completion marks and a layout for its stage, and it controls whether the entry can be opened.
 * SetData must run before a click or a language change, since both use the stored mission. A newly
 * unlocked entry is drawn locked until UnlockMission plays the lock's transition. When that
 * transition ends, the entry is revealed and a timer starts that replays the button's pop every
 * 2.5 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class MissionSelectBtn : MonoBehaviour
{
	private const float TIMER_TO_POP_LENGTH = 2.5f;

	private Mission mission;
	private PlayerAccount playerAccount;
	public GUI3DGenericTransition btnTransition;
	public GUI3DLayout layout;
	public SideQuestIcon sideQuestIcon;

	public GUI3DText Name;

	public GUI3DText TPrimaryObjective;
	public Image ImPrimaryObjective;
	public GUI3DText TSecondaryObjective;
	public Image ImSecondaryObjective;
	public RawImage Photo;

	public GameObject Locked;
	public GameObject Active;
	public GameObject BackgroundGrayLocked;
	public Button button1;
	public Button button2;

	private bool locked = true;
    
	private CounterTimer timer;


	void Start()
	{
		this.button1.onClick.AddListener(this.OnPlayBtn);
		this.button2.onClick.AddListener(this.OnPlayBtn);

		GUI3DLocalization.Instance.RefreshLanguageEvent += RefreshTexts;
	}

	/// <summary>
	/// Writes the list index into the mission's Id and the saved completion flags into its
	/// objectives, so the Mission object passed in is changed.
	/// </summary>
	public void SetData(Mission m, int Id,bool newMissionUnlocked)
	{
		this.mission = m;
		this.mission.Id = Id;
		CheckPhotoIcon();
		this.playerAccount = MonoBehaviorSingleton<PlayerAccount>.Instance;

		bool primaryObjectiveCompleted = this.playerAccount.GetMissionPrimaryObjectiveState(this.playerAccount.playerSettings.ActualLocationID, m.Id);
		bool secondaryObjectiveCompleted = this.playerAccount.GetMissionSecondaryObjectiveState(this.playerAccount.playerSettings.ActualLocationID, m.Id);

		mission.PrimaryObjective.completed = primaryObjectiveCompleted;
		mission.SecondaryObjective.completed = secondaryObjectiveCompleted;

		this.ImPrimaryObjective.enabled = primaryObjectiveCompleted;
		this.ImSecondaryObjective.enabled = secondaryObjectiveCompleted;

		RefreshTexts();

		// The first mission is always open. Any other opens when the previous mission's primary
		// objective is done, except a newly unlocked one, which is drawn locked so UnlockMission
		// can animate it.
		if (this.mission.Id == 0)
		{
			LockBtn(false);
		}
		else
		{
			if (this.playerAccount.GetMissionPrimaryObjectiveState(this.playerAccount.playerSettings.ActualLocationID, this.mission.Id - 1) && !newMissionUnlocked)
			{
				LockBtn(false);
			}
			else
			{
				LockBtn(true);
			}
		}

		if (newMissionUnlocked)
		{
			// Clickable at once, even though it still looks locked.
			this.locked = false;
			MainQuestLayout();
		}
		else if (!primaryObjectiveCompleted && !secondaryObjectiveCompleted)
		{
			MainQuestLayout();
		}
		else if (primaryObjectiveCompleted && !secondaryObjectiveCompleted)
		{
			// A finished boss mission has no side quest, so it gets its own done layout.
			if (this.mission.isBossMission)
			{
				this.layout.LoadFromLayout("BossMissionDone");
			}
			else
			{
				this.layout.LoadFromLayout("SideQuest");
			}
		}
		else if (primaryObjectiveCompleted && secondaryObjectiveCompleted)
		{
			this.layout.LoadFromLayout("AllQuestsCompleted");
		}
	}

	private void MainQuestLayout()
	{
		if (this.mission.isBossMission)
		{
			this.layout.LoadFromLayout("BossMission");
		}
		else
		{
			this.layout.LoadFromLayout("MainQuest");
		}
	}

	public void EnableSideQuest()
	{
		sideQuestIcon.StartAnim();
	}

	/// <summary>
	/// The timer exists only after an unlock animation ends. From then on the pop replays every
	/// TIMER_TO_POP_LENGTH seconds of unscaled time, so it keeps running while the game is paused.
	/// </summary>
	void Update()
	{
		if (this.timer != null)
		{
			this.timer.Update(Time.unscaledDeltaTime);
			if (this.timer.Finished)
			{
				btnTransition.Reset();
				btnTransition.StartIntroTransition();
				this.timer.ResetToLength(MissionSelectBtn.TIMER_TO_POP_LENGTH);
			}
		}
	}

	private void OnPlayBtn()
	{
		if (this.locked)
			return;

		Dictionary<string, object> args = new Dictionary<string, object>();
		args.Add("Mission", this.mission.Id);
		AnalyticsManager.LogEvent("MISSION_SELECTED", args);
		this.playerAccount.GetLocationProgress(this.playerAccount.playerSettings.ActualLocationID).lastMissionIdPlayed = this.mission.Id;
		this.playerAccount.SetActualMissionId(this.mission.Id, true);
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("MissionSelected");
	}

	private void LoadObjectivesDescription()
	{
		this.mission.PrimaryObjective.LoadDescription();
		TPrimaryObjective.SetTags(new object[]{mission.PrimaryObjective.Description});

		// Boss missions show a single space in place of a secondary objective.
		if (!this.mission.isBossMission)
		{
			this.mission.SecondaryObjective.LoadDescription();
			TSecondaryObjective.SetTags(new object[]{this.mission.SecondaryObjective.Description});
		}
		else
		{
			TSecondaryObjective.SetTags(new object[]{" "});
		}
	}

	public void UnlockMission()
	{
		BackgroundGrayLocked.SetActive(false);
		Locked.GetComponent<GUI3DGenericTransition>().TransitionEndEvent += OnTransitionEnd;
		Locked.GetComponent<GUI3DGenericTransition>().StartIntroTransition();
	}

	/// <summary>
	/// Runs once per unlock, because it removes itself from the event.
	/// </summary>
	private void OnTransitionEnd(GUI3DOnTransitionEndEvent evt)
	{
		this.button2.image.enabled = true;
		Active.SetActive(true);
		this.timer = new CounterTimer(TIMER_TO_POP_LENGTH);
		btnTransition.StartIntroTransition();
		Locked.GetComponent<GUI3DGenericTransition>().TransitionEndEvent -= OnTransitionEnd;
	} 

	private void LockBtn(bool b)
	{
		this.locked = b;
		this.button2.image.enabled = !this.locked;
		Locked.SetActive(this.locked);
		Active.SetActive(!this.locked);
		this.BackgroundGrayLocked.SetActive(this.locked);   
	}

	/// <summary>
	/// Collect missions use the pickup's picture, and the other listed types use one picture per
	/// objective type. Any other type leaves the photo unchanged.
	/// </summary>
	private void CheckPhotoIcon()
	{
		switch (this.mission.PrimaryObjective.Type)
		{
			case ObjectiveType.CollectItem:
				Photo.texture = MonoBehaviorSingleton<TextureManager>.Instance.GetTextureByName(this.mission.PrimaryObjective.PickupType.ToString(), TextureType.MissionList);
				break;
			case ObjectiveType.Time:
			case ObjectiveType.Distance:
			case ObjectiveType.DefeatBoss:
				Photo.texture = MonoBehaviorSingleton<TextureManager>.Instance.GetTextureByName(this.mission.PrimaryObjective.Type.ToString(), TextureType.MissionList);
				break;
		}
	}

	void RefreshTexts(string language = null)
	{
		this.mission.Name = GUI3DLocalization.Instance.GetText(this.mission.XML, this.mission.TextIdName, "!BAD_TEXT");
		this.Name.SetTags(new object[]{this.mission.Name});

		LoadObjectivesDescription();
	}

	void OnDestroy()
	{
		this.button1.onClick.RemoveListener(this.OnPlayBtn);
		this.button2.onClick.RemoveListener(this.OnPlayBtn);
		GUI3DLocalization.Instance.RefreshLanguageEvent -= RefreshTexts;
	}

}
