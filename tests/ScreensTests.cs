using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The screens (level up, mission select, mission details), the incentive prompts and the small UI behaviours, built
/// as their scenes hold them (tests/Resources/Screens) on a profile made by the game's boot.
/// </summary>
public class ScreensTests : GameTest
{
    PlayerAccount account;

    /// <summary>A screen that records what its transition handed it.</summary>
    class Probe : GUI3D
    {
        public GUI3DScreenParameters got;
        public override void Init(GUI3DScreenParameters parameters) => got = parameters;
    }

    static Probe Screen(string name, params string[] transitions)
    {
        var probe = Make(name, typeof(Probe)).GetComponent<Probe>();
        probe.transitions = transitions;
        return probe;
    }

    static GUI3DPopup Popup(string name, params Type[] more)
    {
        var popup = Make(name, new[] { typeof(GUI3DPopup) }.Concat(more).ToArray()).GetComponent<GUI3DPopup>();
        popup.titleText = Make(name + "Title", typeof(GUI3DText)).GetComponent<GUI3DText>();
        popup.messageText = Make(name + "Text", typeof(GUI3DText)).GetComponent<GUI3DText>();
        popup.gameObject.SetActive(false);
        return popup;
    }

    static GameObject Load(string prefab) => (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Screens/" + prefab));

    static T Find<T>(GameObject root, string path) => root.transform.Find(path).GetComponent<T>();

    static void Set(object owner, string field, object value) =>
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);

    static bool Playing(string clip) => UnityEngine.Object.FindObjectsOfType<AudioSource>(false).Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);

    static int Setting(string id) => MasterList<SettingsMasterList, SettingEntry>.Instance.GetEntryById(id).IntValue;

    [Fact]
    public void LevelUpBuysTheMissingExperienceWithHardCash()
    {
        Boot();
        var character = account.GetActualCharacter();
        character.XP = 10;
        int needed = MasterList<LevelExperienceMasterList, LevelExperienceEntry>.Instance.GetEntryById("1").experience - 10;
        int price = (int)Math.Ceiling(needed / (double)Setting("HardCashToXP"));
        account.GetWallet().HardCash = price;

        var details = Make("CharacterDetails", typeof(CharacterDetails)).GetComponent<CharacterDetails>();
        details.levelText = Make("Level", typeof(GUI3DText)).GetComponent<GUI3DText>();
        details.levelText.customXML = "CharacterDetails";
        details.levelText.uniqueId = "LevelTxt";
        var priceText = Make("Price", typeof(GUI3DText)).GetComponent<GUI3DText>();
        priceText.customXML = "CharacterDetails";
        priceText.uniqueId = "LevelUpPriceTxt";
        var levelUp = Make("LevelUp", typeof(Button), typeof(LevelUp)).GetComponent<LevelUp>();
        Set(levelUp, "priceText", priceText);
        details.levelUp = levelUp;
        Host.Step(0.05f);
        Assert.Equal("Level up for " + price, priceText.text);

        levelUp.GetComponent<Button>().onClick.Invoke();
        Assert.Equal((2, 0, 0), (character.Level, character.XP, account.GetWallet().HardCash));
        Assert.Equal("Level 2", details.levelText.text);
        account.Load();
        Assert.Equal(2, account.GetActualCharacter().Level);

        // At the cap the button hides.
        character = account.GetActualCharacter();
        character.Level = ExperienceManager.LevelCap - 1;
        account.GetWallet().HardCash = 1000;
        levelUp.SetCharacter(character);
        levelUp.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(ExperienceManager.LevelCap, character.Level);
        Assert.False(levelUp.gameObject.activeSelf);
    }

    [Fact]
    public void LevelUpWithoutCashOffersTheShop()
    {
        Boot();
        var gems = Popup("NotEnoughGems");
        var shop = Screen("Shop", "gotoshop");
        shop.gameObject.AddComponent<ShopScreen>().sections = new[] { new GameObject("Gems"), new GameObject("Coins") };
        shop.gameObject.SetActive(false);
        var levelUp = Make("LevelUp", typeof(Button), typeof(LevelUp)).GetComponent<LevelUp>();
        Set(levelUp, "priceText", Make("Price", typeof(GUI3DText)).GetComponent<GUI3DText>());
        Host.Step(0.05f);
        levelUp.SetCharacter(account.GetActualCharacter());
        var button = levelUp.GetComponent<Button>();

        button.onClick.Invoke();
        Assert.True(gems.IsOpen);
        gems.Close(PopupResult.No, false);
        Assert.False(gems.IsOpen);
        Assert.False(shop.gameObject.activeSelf);

        // Button1 with the shop closed goes to it in Cash mode.
        button.onClick.Invoke();
        gems.Close(PopupResult.Button1, false);
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal(ScreenMode.Cash, ((ScreenParameters)shop.got).mode);

        // With the shop open it unfolds section 1 instead.
        shop.got = null;
        button.onClick.Invoke();
        gems.Close(PopupResult.Button1, false);
        Assert.Null(shop.got);
        Assert.Equal(new[] { false, true }, shop.GetComponent<ShopScreen>().sections.Select(s => s.activeSelf));
        Assert.Equal(1, account.GetActualCharacter().Level);
    }

    [Fact]
    public void MissionSelectListsTheLocationAndUnlocksAfterAWin()
    {
        Boot();
        account.playerGameState.firstMissionWon = true;
        account.SetActualLocationId(1);
        account.CreateMission(1, 0);
        account.GetLocationProgress(1).Missions[0].PrimaryObjective = true;
        var screen = Load("MissionSelect");
        var details = Screen("MissionDetails", "MissionSelected");

        GUI3DManager.Instance.ExecuteTransition("toMissions", new UnlockNewItem(0));
        Assert.False(details.gameObject.activeSelf);
        var items = screen.GetComponent<MissionSelectScreen>().items;
        var buttons = Enumerable.Range(0, items.childCount).Select(i => items.GetChild(i).GetComponent<MissionSelectBtn>()).ToArray();
        Assert.Equal(4, buttons.Length);
        Assert.Equal(new[] { "SideQuest", "MainQuest", "MainQuest", "BossMission" }, buttons.Select(b => b.layout.current));
        Assert.Equal(new[] { false, true, true, true }, buttons.Select(b => b.Locked.activeSelf));
        Assert.Equal("Beach run", buttons[0].Name.text);
        Assert.Equal("Run 300 m", buttons[0].TPrimaryObjective.text);
        Assert.Equal("Distance", buttons[0].Photo.texture.name);
        Assert.Equal("SoftCash", buttons[1].Photo.texture.name);
        Assert.Equal(" ", buttons[3].TSecondaryObjective.text);
        Assert.Equal(1, account.GetLocationProgress(1).lastMissionIdPlayed);

        // The scroll reaches mission 1: its lock opens, then its play button pops every 2.5 s.
        int pops = 0;
        buttons[1].btnTransition.TransitionEndEvent += e => pops++;
        Assert.True(Host.StepUntil(() => buttons[1].Active.activeSelf, 5f, 0.05f));
        Assert.True(buttons[1].Locked.transform.localScale == Vector3.zero);
        Run(5.4f);
        Assert.Equal(3, pops);

        // Mission 0's side-quest hint showed, then faded out after its delay.
        var hint = buttons[0].sideQuestIcon;
        Assert.True(hint.gameObject.activeSelf);
        Assert.False(hint.enabled);
        Assert.Equal(0f, hint.myImage.color.a, 3);

        // A locked mission ignores the click; an unlocked one is chosen.
        buttons[2].button2.onClick.Invoke();
        Assert.True(screen.activeSelf);
        buttons[1].button2.onClick.Invoke();
        Assert.True(details.gameObject.activeSelf);
        Assert.False(screen.activeSelf);
        Assert.Equal(1, account.playerSettings.ActualMissionID);
    }

    MissionDetailsScreen Details(int mission, bool primaryDone = false, bool secondaryDone = false)
    {
        account.SetActualLocationId(1);
        account.SetActualMissionId(mission);
        var m = MissionManager.Instance.Locations[1].Missions[mission];
        m.PrimaryObjective.completed = primaryDone;
        m.SecondaryObjective.completed = secondaryDone;
        var screen = Load("MissionDetails").GetComponent<MissionDetailsScreen>();
        Host.Step(0.05f);
        return screen;
    }

    [Fact]
    public void MissionDetailsPlaysTheMissionForALife()
    {
        Boot();
        account.playerGameState.firstMissionWon = true;
        var story = Screen("Story", "toStoryScreen");
        var screen = Details(0);
        var root = screen.gameObject;
        Assert.Equal("Beach run", screen.missionName.text);
        Assert.Equal("Run 300 m", screen.ObjectiveDescriptionTxt.text);
        Assert.Same(screen.DistanceObjectiveIcon, screen.ObjectiveIcon.texture);
        Assert.Equal(72f, screen.ObjectiveIcon.GetComponent<RectTransform>().sizeDelta.y, 3);
        Assert.Equal("2", screen.ObjectiveReward.amountText.text);
        Assert.True(screen.ObjectiveReward.hardCashIcon.activeSelf && !screen.ObjectiveReward.lifeIcon.activeSelf);
        var card = screen.cardParent.GetComponentInChildren<Card>();
        Assert.Equal(("MainQuest", false), (card.layout.current, card.lockedMark.activeSelf));
        Assert.Equal("Flying Kick", card.nameText.text);
        Assert.False(root.transform.Find("Message").gameObject.activeSelf);
        Assert.False(screen.addBoostBtns[0].gameObject.activeSelf);

        MonoBehaviorSingleton<AudioManager>.Instance.PlayMusic("Location1");
        int lives = account.playerSettings.Lifes;
        screen.playButton.onClick.Invoke();
        Assert.Equal(lives - 1, account.playerSettings.Lifes);
        Assert.True(account.playerSettings.NextDateGainLive > DateTime.Now);
        Assert.False(Playing("Location1"));
        Assert.True(Playing("Play"));
        Assert.True(story.gameObject.activeSelf);
        Assert.False(root.activeSelf);
    }

    [Fact]
    public void MissionDetailsGatesPlayByLevelLivesAndCharacter()
    {
        Boot();
        account.playerGameState.firstMissionWon = true;
        var story = Screen("Story", "toStoryScreen");
        var levelPopup = Popup("TutoraMessageMissionDetails");
        var lifePopup = Popup("PurchaseLife");

        // Mission 1 needs level 2: the card wobbles and the popup tells the level.
        var screen = Details(1);
        Assert.Equal("You need level 2 to play this mission", screen.cardMessageText.text);
        Assert.True(screen.dimmer.activeSelf);
        screen.playButton.onClick.Invoke();
        var wobble = screen.cardParent.GetComponentInChildren<OscillateRotation>();
        Assert.True(wobble.enabled && wobble.amplitudeEuler == 3f);
        Assert.True(levelPopup.IsOpen);
        Assert.Equal("You need level 2 to play this mission", levelPopup.messageText.text);
        Run(0.2f);
        Assert.NotEqual(Quaternion.identity.w, wobble.transform.localRotation.w);
        Assert.False(story.gameObject.activeSelf);
        UnityEngine.Object.Destroy(screen.gameObject);

        // With no life the purchase popup opens; OkOption buys one and plays it.
        account.playerSettings.Lifes = 0;
        account.playerSettings.NextDateGainLive = DateTime.Now.AddHours(1);
        screen = Details(0);
        screen.playButton.onClick.Invoke();
        Assert.True(lifePopup.IsOpen);
        lifePopup.Close(PopupResult.Cancel, false);
        Assert.False(story.gameObject.activeSelf);
        screen.playButton.onClick.Invoke();
        lifePopup.Close(PopupResult.OkOption, false);
        Assert.Equal(0, account.playerSettings.Lifes);
        Assert.True(story.gameObject.activeSelf);

        // Side quest of mission 1 needs BicycleKick: the card says so, once saved as seen.
        screen = Details(1, primaryDone: true);
        Assert.Equal(("SideQuest", true), (screen.cardParent.GetComponentInChildren<Card>().layout.current, screen.dimmer.activeSelf));
        Assert.Equal("Only Bicycle Kick can play this side quest", screen.cardMessageText.text);
        Assert.Same(screen.TimeObjectiveIcon, screen.ObjectiveIcon.texture);
        Assert.Equal("3", screen.ObjectiveReward.amountText.text);
        account.playerGameState.sideQuest = false;
        account.Load();
        Assert.True(account.playerGameState.sideQuest);

        screen = Details(1, primaryDone: true, secondaryDone: true);
        Assert.Equal(("Normal", false), (screen.cardParent.GetComponentInChildren<Card>().layout.current, screen.dimmer.activeSelf));
        Assert.True(screen.ObjectiveDone.activeSelf);
    }

    [Fact]
    public void TutorialContextsGateTheButtons()
    {
        Boot();
        // Before the first win: the mission list hands its first play button, the details leave only play usable.
        var select = Load("MissionSelect");
        GUI3DManager.Instance.ExecuteTransition("toMissions");
        var first = select.GetComponent<MissionSelectScreen>().items.GetChild(0).GetComponent<MissionSelectBtn>();
        Assert.Same(first.button2, select.GetComponent<MissionSelectScreenTutorialContext>().playBtn);
        UnityEngine.Object.Destroy(select);
        var screen = Details(0);
        var ctx = screen.GetComponent<MissionDetailsTutorialContext>();
        Assert.Equal(FlowStates.PlayFirstMission, FlowTutorialManager.Instance.State);
        Assert.Equal((true, false, false), (ctx.playBtn.interactable, ctx.boostXp.interactable, ctx.boostCoin.interactable));
        Assert.False(ctx.cardParent.activeSelf);
        UnityEngine.Object.Destroy(screen.gameObject);

        // Enough missions won: the boost tutorial starts, boosts usable and play not; a boost asks for its purchase.
        account.playerGameState.firstMissionWon = true;
        for (int i = 0; i < Setting("MissionsToCompleteForBoostTutorial"); i++)
        {
            account.CreateMission(1, i);
            account.GetLocationProgress(1).Missions[i].PrimaryObjective = true;
        }
        var boosts = Screen("Boosts", "purchaseboostfrommission");
        screen = Details(0);
        ctx = screen.GetComponent<MissionDetailsTutorialContext>();
        Assert.Equal(FlowStates.BoostTutorialStart, FlowTutorialManager.Instance.State);
        Assert.Equal((false, true, true), (ctx.playBtn.interactable, ctx.boostXp.interactable, ctx.boostCoin.interactable));
        Assert.True(screen.addBoostBtns[1].gameObject.activeSelf);
        ctx.boostCoin.onClick.Invoke();
        var got = (ScreenParameters)boosts.got;
        Assert.Equal((ScreenMode.MissionDetails, "BoostCoin"), (got.mode, got.id));

        // Once the boost tutorial is done no step gates the buttons.
        account.playerGameState.tutorialBoostDone = true;
        FlowTutorialManager.Instance.Check();
        Assert.Equal(FlowStates.None, FlowTutorialManager.Instance.State);
    }

    [Fact]
    public void TutoraMessageAndPlayMissionButton()
    {
        Boot();
        var text = Make("Message", typeof(GUI3DText)).GetComponent<GUI3DText>();
        var next = Make("Next", typeof(Button));
        var tutora = new GameObject("Tutora");
        tutora.SetActive(false);
        var t = tutora.AddComponent<TutoraMissionDetails>();
        t.nextMessageBtn = next.GetComponent<Button>();
        t.text = text;
        tutora.SetActive(true);
        next.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Win missions to level up your cards and unlock new locations!", text.text);
        Assert.False(next.activeSelf);

        // The story screen straight away, with the button sound and no life used.
        var story = Screen("Story", "toStoryScreen");
        story.gameObject.SetActive(false);
        int lives = account.playerSettings.Lifes;
        Make("PlayMission", typeof(Button), typeof(PlayMissionBtn)).GetComponent<Button>().onClick.Invoke();
        Assert.True(story.gameObject.activeSelf);
        Assert.True(Playing("Button"));
        Assert.Equal(lives, account.playerSettings.Lifes);
    }

    [Fact]
    public void LivesComeBackOverTimeUpToTheMaximum()
    {
        Boot();
        var lives = LivesManager.Instance;
        int max = Setting("MaxLifes");
        var settings = account.playerSettings;
        lives.LifeConsumed();
        lives.LifeConsumed();
        Assert.Equal(max - 2, settings.Lifes);
        Assert.True(lives.canPlay);

        settings.NextDateGainLive = DateTime.Now.AddSeconds(-lives.secondsToGainLife - 60);
        Host.Step(0.05f);
        Assert.Equal(max, settings.Lifes);
        settings.Lifes = 1;
        settings.NextDateGainLive = DateTime.Now.AddSeconds(60);
        Host.Step(0.05f);
        Assert.Equal(1, settings.Lifes);
        lives.LifeConsumed();
        Assert.False(lives.canPlay);
        lives.AddLife(2);
        account.Load();
        Assert.Equal(2, account.playerSettings.Lifes);
    }

    [Fact]
    public void IncentivesPromptOneAtATime()
    {
        Boot();
        SocialSignIn.LogOut();
        account.playerSettings.contSessions = 5;
        var facebook = Popup("LoginFacebook");
        var rate = Popup("Rate", typeof(RatePopUp));
        Screen("A", "toA");
        Screen("B", "toB");
        Make("Incentives", typeof(Incentives));
        Host.Step(0.05f);
        MissionManager.Instance.StartMission(1, 3);

        // The log-in prompt comes first, and holds the rate prompt back while it is open.
        GUI3DManager.Instance.ExecuteTransition("toA");
        Assert.True(facebook.IsOpen);
        GUI3DManager.Instance.ExecuteTransition("toB");
        Assert.False(rate.IsOpen);
        SocialSignIn.GrantNextLogIn("friend-1");
        facebook.Close(PopupResult.Yes, false);
        Assert.True(FacebookManager.Instance.IsLoggedIn);
        Assert.Equal("friend-1", account.facebookData.UserId);

        // On mission id 3 the rate prompt: Yes opens the store page and stops asking.
        GUI3DManager.Instance.ExecuteTransition("toA");
        Assert.True(rate.IsOpen);
        rate.Close(PopupResult.Yes, false);
        Assert.StartsWith("market://details", Application.openedURL);
        Assert.True(account.playerSettings.RatedApp);
        GUI3DManager.Instance.ExecuteTransition("toB");
        Assert.False(rate.IsOpen || facebook.IsOpen);

        // "Don't ask again" is saved and closes with Cancel.
        account.playerSettings.RatedApp = false;
        MissionManager.Instance.StartMission(1, 2);
        GUI3DManager.Instance.ExecuteTransition("toA");
        Assert.False(rate.IsOpen);
        MissionManager.Instance.StartMission(1, 3);
        GUI3DManager.Instance.ExecuteTransition("toB");
        rate.GetComponent<RatePopUp>().DontAskAgain();
        Assert.False(rate.IsOpen);
        account.playerSettings.RateAppDontAskAgain = false;
        account.Load();
        Assert.True(account.playerSettings.RateAppDontAskAgain);
        Assert.False(account.playerSettings.RatedApp);
        SocialSignIn.LogOut();
    }

    [Fact]
    public void SmallUiBehaviours()
    {
        var alpha = new Texture2D(4, 4);
        var go = new GameObject("Btn");
        var image = go.AddComponent<Image>();
        var shared = new Material(new Shader());
        image.material = shared;
        image.sprite = new Sprite { associatedAlphaSplitTexture = alpha };
        Set(go.AddComponent<ETCImage>(), "grayScale", true);
        go.GetComponent<ETCImage>().UpdateGrayScale();
        var button = go.AddComponent<Button>();
        go.AddComponent<ETCButton>();
        Assert.NotSame(shared, image.material);
        Assert.Same(alpha, image.material.GetTexture("_AlphaTex"));
        Assert.Equal(1f, image.material.GetFloat("_GrayScale"));
        Assert.False(shared.HasProperty("_AlphaTex"));

        var pressed = new Texture2D(4, 4);
        image.overrideSprite = new Sprite { associatedAlphaSplitTexture = pressed };
        go.GetComponent<ETCButton>().OnPointerDown(null);
        Assert.Same(pressed, image.material.GetTexture("_AlphaTex"));
        var disabled = new Texture2D(4, 4);
        image.overrideSprite = new Sprite { associatedAlphaSplitTexture = disabled };
        Host.Step(0.02f);
        Assert.Same(pressed, image.material.GetTexture("_AlphaTex"));
        button.interactable = false;
        Host.Step(0.02f);
        Assert.Same(disabled, image.material.GetTexture("_AlphaTex"));

        // 12 degrees each 0.025 s of unscaled time, one turn a frame, the leftover kept.
        Time.timeScale = 0f;
        var wait = Make("Wait", typeof(WaitIconRotation));
        for (int i = 0; i < 5; i++) Host.Step(0.03f);
        Assert.Equal(60f, wait.transform.localRotation.eulerAngles.z, 2);
        Host.Step(0.001f);
        Assert.Equal(72f, wait.transform.localRotation.eulerAngles.z, 2);
        Time.timeScale = 1f;

        var icon = Make("Hint", typeof(SideQuestIcon), typeof(OscillatePosition), typeof(Image), typeof(Shadow), typeof(GUI3DText)).GetComponent<SideQuestIcon>();
        icon.animPos = icon.GetComponent<OscillatePosition>();
        icon.myImage = icon.GetComponent<Image>();
        icon.shadow = icon.GetComponent<Shadow>();
        icon.txt = icon.GetComponent<GUI3DText>();
        icon.StartAnim();
        Run(1.75f, 0.25f);
        Assert.Equal(1f, icon.myImage.color.a, 3);
        Run(1f, 0.25f);
        Assert.Equal(0.5f, icon.myImage.color.a, 3);
        Assert.Equal(0.46f, icon.shadow.effectColor.a, 3);
        Assert.Equal(0.46f, icon.txt.color.a, 3);
        Run(1f, 0.25f);
        Assert.False(icon.enabled || icon.animPos.enabled);
        Assert.Equal(0f, icon.myImage.color.a, 3);
    }

    [Fact]
    public void TextsComeFromTheLocalizationFiles()
    {
        var loc = GUI3DLocalization.Instance;
        Assert.Equal("Europe", loc.GetText("Locations", "LocationEurope", "!BAD_TEXT"));
        Assert.Equal("!BAD_TEXT", loc.GetText("Locations", "Nowhere", "!BAD_TEXT"));
        Assert.Equal("!BAD_TEXT", loc.GetText("NoSuchSection", "LocationEurope", "!BAD_TEXT"));
        Assert.All(Enum.GetNames(typeof(MessiTypes)), n => Assert.NotEqual("?", loc.GetText("CharacterNames", n, "?")));

        var text = Make("T", typeof(GUI3DText)).GetComponent<GUI3DText>();
        text.customXML = "MissionDetails";
        text.uniqueId = "MinReqNotReachedTxt";
        text.SetTags(7);
        Assert.Equal("You need level 7 to play this mission", text.text);
        text.uniqueId = "NotReachedTitleTxt";
        text.RefreshText();
        Assert.Equal("Level too low", text.text);
    }

    void Boot()
    {
        throw new NotImplementedException();
    }
}
