/*
 * Shows the details of the mission that the player's settings mark as current, and starts it when
 * play is pressed. Start reads those ids and decides whether the main quest, the side quest or
 * neither is pending. It then fills the objective text, icon and reward, and creates a character
 * card whose message and dimmer say why play is blocked. The play button runs the level or
 * character check again, then the lives check, before it consumes a life and moves to the story
 * screen. Texts are rebuilt each time the localization event fires, and OnDestroy unhooks that
 * event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class MissionDetailsScreen : MonoBehaviour, IBoostButtons
{
	/// <summary>
	/// Which objective the screen presents. It is chosen once in Start and read by the play,
	/// refresh and card code.
	/// </summary>
	public enum MissionState
	{
		MainQuest,
		SideQuest,
		BothCompleted
	}

	private PlayerAccount playerAccount;
	private Mission actualMission;
	private CharacterProgress actualCharacter;
	private MissionState actualState;
	/// <summary>
	/// Both ids start at -1 and are set only in Start, from the player's settings. They index
	/// MissionManager.Locations and its Missions, and are sent with the analytics event when play
	/// starts.
	/// </summary>
	private int actualLocationId = -1;
	private int actualMissionId = -1;

	public Button playButton;
	public GUI3DText missionName;
	public GUI3DText ObjectiveDescriptionTxt;
	public RawImage ObjectiveIcon;
	public Texture TimeObjectiveIcon;
	public Texture DistanceObjectiveIcon;
	public Texture BossObjectiveIcon;
	public GameObject ObjectiveDone;
	public RewardsPanel ObjectiveReward;
	public AddBoostBtn[] addBoostBtns;

	public GameObject cardParent;
	public GameObject cardPrefab;

	public GUI3DText cardMessageText;
	public GameObject dimmer;

	/// <summary>
	/// Computed only in the main quest state. The other states leave it false, but only main quest
	/// paths read it.
	/// </summary>
	private bool canPlayMission;


	public Mission ActualMission
	{
		get
		{
			return this.actualMission;
		}
	}

	void Start()
	{
		AnalyticsManager.LogScreen("MissionDetails");
		this.playButton.onClick.AddListener(this.OnPlayBtnClick);

		GUI3DLocalization.Instance.RefreshLanguageEvent += RefreshTexts;

		this.playerAccount = MonoBehaviorSingleton<PlayerAccount>.Instance;
		this.actualCharacter = MonoBehaviorSingleton<PlayerAccount>.Instance.GetActualCharacter();

		PlayerAccountSettings playerAccountSettings = this.playerAccount.playerSettings;

		this.actualLocationId = playerAccountSettings.ActualLocationID;
		this.actualMissionId = playerAccountSettings.ActualMissionID;
		this.actualMission = MonoBehaviorSingleton<MissionManager>.Instance.Locations[this.actualLocationId].Missions[this.actualMissionId];

		// A boss mission stays in the main quest state even after its primary objective is done,
		// so it never reaches the side quest checks. Otherwise, primary done with secondary not
		// done gives SideQuest, and both done gives BothCompleted.
		if (!this.actualMission.PrimaryObjective.completed || this.actualMission.isBossMission)
			this.actualState = MissionState.MainQuest;
		else if (this.actualMission.PrimaryObjective.completed && !this.actualMission.SecondaryObjective.completed)
			this.actualState = MissionState.SideQuest;
		else if (this.actualMission.PrimaryObjective.completed && this.actualMission.SecondaryObjective.completed)
			this.actualState = MissionState.BothCompleted;

		Objective objective = null;

		switch (this.actualState)
		{
			case MissionState.MainQuest:
				CheckIfCanPlayMission();
				objective = actualMission.PrimaryObjective;
				// A mission that unlocks the next location lists that location's name as a reward;
				// the last location's has no next location to name.
				string nextLocationName = this.actualMission.unlockNextLocation && playerAccountSettings.ActualLocationID + 1 < MonoBehaviorSingleton<MissionManager>.Instance.Locations.Count ? MonoBehaviorSingleton<MissionManager>.Instance.Locations[playerAccountSettings.ActualLocationID + 1].LocalizationID : null;
				this.ObjectiveReward.SetRewards(this.actualMission.PrimaryObjectiveReward, nextLocationName, objective.completed,0);
				break;
			case MissionState.SideQuest:
			case MissionState.BothCompleted:
				objective = actualMission.SecondaryObjective;
				this.ObjectiveReward.SetRewards(this.actualMission.SecondaryObjectiveReward, null, objective.completed,0);
				break;
		}

		// -1 means no specific character is required. Any other value is the jalbetia type the
		// side quest needs and the current character is not.
		int jalbetiaId = -1;
        // Applies only in the side quest state, when the mission needs one specific character and
        // the current card is a different one. The first time this happens, the account's
        // sideQuest flag is set, the tutorial flow is checked and the account is saved, so that
        // step runs once per account.
        if (this.actualState == MissionState.SideQuest && !this.actualMission.anyJalbetiaForSideQuest && this.actualCharacter.Id != (int)this.actualMission.jalbetiaTypeSideQuest )
		{
			jalbetiaId = (int)actualMission.jalbetiaTypeSideQuest;
			if (this.playerAccount.playerGameState.sideQuest == false)
			{
				this.playerAccount.playerGameState.sideQuest = true;

			    MonoBehaviorSingleton<FlowTutorialManager>.Instance.Check();
				this.playerAccount.Save();
			}
		}

		// Must come after the state is chosen, because RefreshTexts picks the objective from
		// actualState.
		RefreshTexts();

		ObjectiveDone.SetActive(objective.completed);
		// A new card is created under cardParent, with its local position and scale reset so it
		// sits at the parent's origin at unit size.
		GameObject card = GameObject.Instantiate(this.cardPrefab) as GameObject;
		card.transform.SetParent(this.cardParent.transform);
		card.transform.localPosition = Vector3.zero;
		card.transform.localScale = Vector3.one;

		Card cardContainer = card.GetComponent<Card>();

		cardContainer.SetData(this.actualCharacter, ScreenMode.MissionDetails,false);

		// A blocking reason keeps the message visible and turns the dimmer on. In every other case
		// RemoveCardMessage hides both.
		switch (this.actualState)
		{
			case MissionState.MainQuest:
				cardContainer.MainQuest(this.canPlayMission,this.actualMission.MinLevelReq);
				if (!this.canPlayMission)
				{
					this.cardMessageText.uniqueId = "MinReqNotReachedTxt";
					this.cardMessageText.customXML = "MissionDetails";
					this.cardMessageText.RefreshText();
					this.cardMessageText.SetTags(new object[]{this.actualMission.MinLevelReq});
					this.dimmer.SetActive(true);
				}
				else
				{
					RemoveCardMessage();
				}
				break;
			case MissionState.SideQuest:
				cardContainer.SideQuest(jalbetiaId);

				if (jalbetiaId != -1)
				{
					this.cardMessageText.uniqueId = "CardNeededToPlayDescrTxt";
					this.cardMessageText.customXML = "MissionDetails";
					this.cardMessageText.RefreshText();
					// The enum cast turns the stored id back into the character's name, which is
					// used to look up the localized name shown in the message.
					this.cardMessageText.SetTags(new object[]{GUI3DLocalization.Instance.GetText("CharacterNames",((MessiTypes)jalbetiaId).ToString(),"!BAD_TEXT")});
					this.dimmer.SetActive(true);
				}
				else
				{
					RemoveCardMessage();
				}
				break;
			case MissionState.BothCompleted:
				cardContainer.NormalLayout();
				RemoveCardMessage();
				break;
		}

	}

	/// <summary>
	/// Hides the message's parent object, moves the card holder to x = 0 while keeping its y, and
	/// turns the dimmer off.
	/// </summary>
	private void RemoveCardMessage()
	{
		this.cardMessageText.transform.parent.gameObject.SetActive(false);
		Vector2 position = this.cardParent.GetComponent<RectTransform>().localPosition;
		position.x = 0f;
		this.cardParent.GetComponent<RectTransform>().localPosition = position;
		this.dimmer.SetActive(false);
	}

	/// <summary>
	/// Until the boost tutorial has started or finished, every boost button is hidden and the play
	/// button is moved to its parent's origin. After that, each button is initialised with this
	/// screen. With an empty array nothing changes.
	/// </summary>
	public void SetBoostButtons()
	{
		for (int i = 0; i < addBoostBtns.Length; ++i)
		{
			if (!MonoBehaviorSingleton<PlayerAccount>.Instance.playerGameState.tutorialBoostDone && !MonoBehaviorSingleton<PlayerAccount>.Instance.playerGameState.tutorialBoostStarted)
			{
				addBoostBtns[i].gameObject.SetActive(false);
				this.playButton.GetComponent<RectTransform>().localPosition = Vector2.zero;
			}
			else
				addBoostBtns[i].InitBtn(this);
		}   
	}

    /// <summary>
    /// Objective types without a case keep the texture already set.
    /// </summary>
    private void SetObjectiveIcon(Objective objective)
	{
		switch (objective.Type)
		{
			case ObjectiveType.CollectItem:
				ObjectiveIcon.texture = MonoBehaviorSingleton<TextureManager>.Instance.GetTextureByName(objective.PickupType.ToString(), TextureType.CollectablesIcon);
				break;
			case ObjectiveType.Time:
				ObjectiveIcon.texture = TimeObjectiveIcon;
				break;
			case ObjectiveType.Distance:
				ObjectiveIcon.texture = DistanceObjectiveIcon;
				break;
			case ObjectiveType.DefeatBoss:
				ObjectiveIcon.texture = BossObjectiveIcon;
				break;
			case ObjectiveType.None:
				break;
			default:
				break;
		}
        // Sizes the image to its texture, then scales width and height by the same factor so the
        // height becomes 72. Example: a texture 144 high gives a factor of 0.5 and ends 72 high,
        // with its aspect kept.
        ObjectiveIcon.SetNativeSize();
        ObjectiveIcon.GetComponent<RectTransform>().sizeDelta *= 72/ObjectiveIcon.GetComponent<RectTransform>().rect.height;
    }

	public void OnPurchaseBoost(string id)
	{
		string target = "purchaseboostfrommission";
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(target, new ScreenParameters(ScreenMode.MissionDetails,id));
	}

	/// <summary>
	/// Order matters: the level check (main quest) or the character check (side quest) runs first,
	/// then the lives check, and only then is a life consumed and the story screen opened.
	/// </summary>
	private void OnPlayBtnClick()
	{
		switch (this.actualState)
		{
			case MissionState.MainQuest:
                if (!this.CheckIfCanPlayByLvlRank())
					return;
				break;
			case MissionState.SideQuest:
				if (!this.CheckIfCanPlayByPlayer())
					return;
				break;
			case MissionState.BothCompleted:
				break;
		}

		// With no life available, a purchase popup opens. On OK, OnPopUpClose adds one life and
		// calls this method again, so the quest checks run again before the life is consumed.
		if (!MonoBehaviorSingleton<LivesManager>.Instance.canPlay)
		{
			AnalyticsManager.LogEvent("CANT_PLAY_MISSION_NOT_ENOUGH_LIFES");
			GUI3DPopupManager.Instance.ShowPopup("PurchaseLife", OnPopUpClose);
			return;
		}

		MonoBehaviorSingleton<LivesManager>.Instance.LifeConsumed();

		MonoBehaviorSingleton<AudioManager>.Instance.StopMusic();
		MonoBehaviorSingleton<AudioManager>.Instance.PlaySound("Play", false);

		string playMission = "toStoryScreen";

		Dictionary<string, object> args = new Dictionary<string, object>();
		args.Add("Location", this.actualLocationId);
		args.Add("Mission", this.actualMissionId);
		AnalyticsManager.LogEvent("TO_STORY_SCREEN", args);

		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(playMission);
	}

    /// <summary>
    /// Repeats the character test from Start, and also requires a non-boss mission whose primary
    /// objective is done. When the test fails, it shows an error popup naming the required
    /// character and returns false. The name falls back to the enum name when no localized text
    /// exists.
    /// </summary>
    private bool CheckIfCanPlayByPlayer()
	{
		if (!actualMission.isBossMission && this.actualMission.PrimaryObjective.completed && !this.actualMission.anyJalbetiaForSideQuest && this.actualCharacter.Id != (int)this.actualMission.jalbetiaTypeSideQuest)
		{
			string Messiname = GUI3DLocalization.Instance.GetText("CharacterNames", this.actualMission.jalbetiaTypeSideQuest.ToString(), this.actualMission.jalbetiaTypeSideQuest.ToString());
			string title = GUI3DLocalization.Instance.GetText("MissionDetails", "CardNeededToPlayTitleTxt", "!BAD_TEXT");
			string text = GUI3DLocalization.Instance.GetText("MissionDetails", "CardNeededToPlayDescrTxt", "!BAD_TEXT");
			text = string.Format(text, Messiname);
			GUI3DPopupManager.Instance.ShowPopup("ErrorPopup", text, title);

			return false;
		}
		return true;
	}

	private void CheckIfCanPlayMission()
	{
		// Example: a level 4 character against MinLevelReq 5 gives false, so the card shows the
		// requirement and play is refused.
		this.canPlayMission = this.actualCharacter.Level >= this.actualMission.MinLevelReq;
	}

	private bool CheckIfCanPlayByLvlRank()
	{
		// Reads the value that CheckIfCanPlayMission stored in Start. When play is blocked, the
		// card starts rocking through its OscillateRotation and a popup shows the required level.
		if (!canPlayMission)
		{
			cardParent.GetComponentInChildren<OscillateRotation>().amplitudeEuler = 3f;
			cardParent.GetComponentInChildren<OscillateRotation>().rotationVelocity = 30f;
			cardParent.GetComponentInChildren<OscillateRotation>().enabled = true;
			string title = GUI3DLocalization.Instance.GetText("MissionDetails", "NotReachedTitleTxt", "!BAD_TEXT");
			string text = GUI3DLocalization.Instance.GetText("MissionDetails", "MinReqNotReachedTxt", "!BAD_TEXT");
			text = string.Format(text, this.actualMission.MinLevelReq);
			GUI3DPopupManager.Instance.ShowPopup("TutoraMessageMissionDetails", text, title);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Runs from Start and on each language change, and ignores the language argument. It
	/// overwrites the mission's Name with the localized text, reloads the objective description and
	/// applies the icon and its size again.
	/// </summary>
	void RefreshTexts(string language = null)
	{
		this.actualMission.Name = GUI3DLocalization.Instance.GetText(this.actualMission.XML, this.actualMission.TextIdName, "!BAD_TEXT");
		missionName.SetTags(new object[]{actualMission.Name});

        Objective objective = (this.actualState == MissionState.MainQuest) ? this.actualMission.PrimaryObjective : this.actualMission.SecondaryObjective;

        objective.LoadDescription();

        ObjectiveDescriptionTxt.SetTags(new object[]{ objective.Description});
		SetObjectiveIcon(objective);
		this.cardMessageText.RefreshText();
	}

	// Callbacks
	private void OnPopUpClose(GUI3DPopup popup, PopupResult result)
	{
		// Any other result leaves the screen as it is, without playing.
		if (result == PopupResult.OkOption)
		{
			MonoBehaviorSingleton<LivesManager>.Instance.AddLife(1);
			OnPlayBtnClick();
		}
	}

	/// <summary>
	/// Removes what Start added, so the localization event stops calling into this destroyed screen.
	/// </summary>
	void OnDestroy()
	{
		playButton.onClick.RemoveListener(this.OnPlayBtnClick);
		GUI3DLocalization.Instance.RefreshLanguageEvent -= RefreshTexts;
	}

}
