/*
 * Builds screens from code or from the prefabs in Resources/Screens, drives them through
 * GUI3DManager transitions, button clicks and popup results, and checks the shown state and the
 * saved profile. Every test that touches the account first calls Boot, which starts a
 * BackendServer and boots a profile against its BaseUrl. The helpers share a flow: C makes
 * objects, Screen and Popup make inactive targets, Go runs a transition, and Current finds the
 * active copy by the template's name. Host.Step and Run advance frames so Start, Update and
 * coroutines can run before a test asserts.
 */
using System;
using System.Linq;
using System.Reflection;
using Backend;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Screens built as their scenes hold them (tests/Resources/Screens) on a booted profile.</summary>
public class ScreensTests : GameTest
{
    /// <summary>
    /// The booted profile; it is null in tests that never call Boot.
    /// </summary>
    PlayerAccount account;
    /// <summary>
    /// Started by Boot and disposed in Dispose; it is null when Boot was not called.
    /// </summary>
    BackendServer backend;

    /// <summary>A screen that keeps what its transition handed it.</summary>
    class Probe : GUI3D
    {
        /// <summary>
        /// Kept so a test can cast it to ScreenParameters and read the mode and id that the caller
        /// passed.
        /// </summary>
        public GUI3DScreenParameters got;
        public override void Init(GUI3DScreenParameters parameters) => got = parameters;
    }

    /// <summary>
    /// Makes one GameObject holding T and then every type in more, and returns its T, so a single
    /// call sets up all the components that a behaviour reads.
    /// </summary>
    static T C<T>(string name, params Type[] more) where T : Component => Make(name, new[] { typeof(T) }.Concat(more).ToArray()).GetComponent<T>();

    /// <summary>
    /// A target screen that answers only its one transition name; it starts inactive, so Current
    /// returns null for it until that transition shows it.
    /// </summary>
    static Probe Screen(string name, string transition)
    {
        var probe = C<Probe>(name);
        probe.transitions = new[] { transition };
        probe.gameObject.SetActive(false);
        return probe;
    }

    static GUI3DPopup Popup(string name, params Type[] more)
    {
        // The extra types let a popup carry its own behaviour, such as RatePopUp, next to
        // GUI3DPopup.
        var popup = C<GUI3DPopup>(name, more);
        // The message text sits on a separate object named after the popup, so a test can read
        // what the popup said.
        popup.messageText = C<GUI3DText>(name + "Text");
        popup.gameObject.SetActive(false);
        return popup;
    }

    /// <summary>
    /// Instantiates a copy of the named prefab from Resources/Screens, so the screen is built with
    /// all its scene wiring.
    /// </summary>
    static GameObject Load(string prefab) => (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Screens/" + prefab));

    /// <summary>
    /// Joins the names of the layout's active children in child order, for example "MainQuest" when
    /// only that child is on, or "A,B" when two are.
    /// </summary>
    static string Shown(GUI3DLayout layout) =>
        string.Join(",", Enumerable.Range(0, layout.transform.childCount).Select(layout.transform.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name));

    /// <summary>
    /// Passing false skips inactive objects, so only sources that are enabled and actually playing
    /// a clip with that name count.
    /// </summary>
    static bool Playing(string clip) => UnityEngine.Object.FindObjectsOfType<AudioSource>(false).Any(s => s.isPlaying && s.clip?.name == clip);

    /// <summary>
    /// Reads a tuning value by id from the settings master list, so the expected numbers follow the
    /// data instead of constants.
    /// </summary>
    static int Setting(string id) => MasterList<SettingsMasterList, SettingEntry>.Instance.GetEntryById(id).IntValue;

    static void Go(string transition, GUI3DScreenParameters p = null) => GUI3DManager.Instance.ExecuteTransition(transition, p);

    /// <summary>The copy of that scene screen that is shown, or null.</summary>
    static T Current<T>(UnityEngine.Object template) where T : Component => GUI3DManager.Instance.GetActiveGUI(template.name)?.GetComponent<T>();

    [Fact]
    public void LevelUpBuysTheMissingExperienceWithHardCash()
    {
        // Boot must come first, because the account and every manager that these screens read
        // depend on it.
        Boot();
        var gems = Popup("NotEnoughGems");
        var shop = Screen("Shop", "gotoshop");
        shop.gameObject.AddComponent<ShopScreen>().sections = new[] { new GameObject("Gems"), new GameObject("Coins") };
        var character = account.GetActualCharacter();
        character.XP = 10;
        // needed is the XP still missing for the level-1 entry; for example, with an entry of 100
        // and a setting of 25, needed is 90 and price is ceil(3.6) = 4.
        int needed = MasterList<LevelExperienceMasterList, LevelExperienceEntry>.Instance.GetEntryById("1").experience - 10;
        int price = (int)Math.Ceiling(needed / (double)Setting("HardCashToXP"));
        var details = C<CharacterDetails>("CharacterDetails");
        // The level text is given a localization section and id further down, so the screen
        // renders it as "Level 2" and not as a raw number.
        details.levelText = C<GUI3DText>("Level");
        (details.levelText.customXML, details.levelText.uniqueId) = ("CharacterDetails", "LevelTxt");
        var levelUp = details.levelUp = C<Button>("LevelUp", typeof(LevelUp)).GetComponent<LevelUp>();
        var priceText = C<GUI3DText>("Price");
        // priceText is private, so reflection wires it in before the first frame lets LevelUp fill
        // it with the price.
        typeof(LevelUp).GetField("priceText", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(levelUp, priceText);
        Host.Step(0.05f);
        Assert.Equal(price.ToString(), priceText.text);
        var button = levelUp.GetComponent<Button>();

        // Short of cash: the popup, whose Button1 goes to the shop in Cash mode, or unfolds the open shop's section 1.
        account.GetWallet().HardCash = price - 1;
        // One unit short: the click opens the gems popup, and closing it with No must not open the
        // shop.
        button.onClick.Invoke();
        gems.Close(PopupResult.No, false);
        Assert.Null(Current<Probe>(shop));
        button.onClick.Invoke();
        Assert.True(gems.IsOpen);
        gems.Close(PopupResult.Button1, false);
        var shown = Current<Probe>(shop);
        // Button1 with no shop open goes through the shop transition and hands it Cash mode.
        Assert.Equal(ScreenMode.Cash, ((ScreenParameters)shown.got).mode);
        button.onClick.Invoke();
        gems.Close(PopupResult.Button1, false);
        // With the shop already showing, Button1 reuses that copy and switches its sections to
        // index 1 instead of opening a new shop.
        Assert.Same(shown, Current<Probe>(shop));
        Assert.Equal(new[] { false, true }, shop.GetComponent<ShopScreen>().sections.Select(s => s.activeSelf));
        // None of the failed attempts changed the level.
        Assert.Equal(1, character.Level);

        // The exact price is enough: the level rises, XP resets to 0 and the wallet empties.
        account.GetWallet().HardCash = price;
        button.onClick.Invoke();
        Assert.Equal((2, 0, 0), (character.Level, character.XP, account.GetWallet().HardCash));
        Assert.Equal("Level 2", details.levelText.text);
        // Reloading checks that the new level was saved and not only held in memory.
        account.Load();
        character = account.GetActualCharacter();
        Assert.Equal(2, character.Level);

        // Reaching the cap hides the button.
        character.Level = ExperienceManager.LevelCap - 1;
        account.GetWallet().HardCash = 1000;
        // SetCharacter hands the edited character back to LevelUp so that it reads the level one
        // below the cap.
        levelUp.SetCharacter(character);
        button.onClick.Invoke();
        Assert.Equal(ExperienceManager.LevelCap, character.Level);
        Assert.False(levelUp.gameObject.activeSelf);
    }

    [Fact]
    public void MissionSelectListsTheLocationAndUnlocksAfterAWin()
    {
        Boot();
        // Marking the first win skips the first-mission tutorial, which would otherwise gate the
        // list's buttons.
        account.playerGameState.firstMissionWon = true;
        account.SetActualLocationId(1);
        // Mission 0 of location 1 is recorded with its primary objective won, which makes mission
        // 1 the next one to unlock.
        account.CreateMission(1, 0);
        account.GetLocationProgress(1).Missions[0].PrimaryObjective = true;
        var template = Load("MissionSelect");
        var details = Load("MissionDetails");
        var story = Screen("Story", "toStoryScreen");

        // UnlockNewItem(0) tells the list that mission 0 was just won, which starts the scroll and
        // unlock for the next entry.
        Go("toMissions", new UnlockNewItem(0));
        var screen = Current<MissionSelectScreen>(template);
        var items = screen.items;
        var b = Enumerable.Range(0, items.childCount).Select(i => items.GetChild(i).GetComponent<MissionSelectBtn>()).ToArray();
        // Each entry's layout shows one child for its kind: a side quest, two main quests and a
        // boss.
        Assert.Equal(new[] { "SideQuest", "MainQuest", "MainQuest", "BossMission" }, b.Select(x => Shown(x.layout)));
        Assert.Equal(new[] { false, true, true, true }, b.Select(x => x.Locked.activeSelf));
        // A boss entry with no secondary objective shows a single space instead of an empty text.
        Assert.Equal(("Beach run", "Run 300 m", " "), (b[0].Name.text, b[0].TPrimaryObjective.text, b[3].TSecondaryObjective.text));
        Assert.Equal(("Distance", "SoftCash"), (b[0].Photo.texture.name, b[1].Photo.texture.name));
        // Opening the list points lastMissionIdPlayed at 1, the first entry that is still locked.
        Assert.Equal(1, account.GetLocationProgress(1).lastMissionIdPlayed);

        // Once the scroll reaches mission 1 its lock opens, then its play button pops every 2.5 s.
        int pops = 0;
        // Counts how many times the play button's pop transition ends.
        b[1].btnTransition.TransitionEndEvent += e => pops++;
        Run(1f);
        Assert.False(b[1].Active.activeSelf);
        Assert.True(Host.StepUntil(() => b[1].Active.activeSelf, 5f, 0.05f));
        // The lock shrinks to scale zero; the test does not need it deactivated.
        Assert.True(b[1].Locked.transform.localScale == Vector3.zero);
        Run(5.4f);
        // Three ends inside 5.4 s after the unlock fit a pop every 2.5 s.
        Assert.Equal(3, pops);
        // Mission 0's side-quest hint showed, then faded out.
        Assert.True(b[0].sideQuestIcon.gameObject.activeSelf && !b[0].sideQuestIcon.enabled);
        Assert.Equal(0f, b[0].sideQuestIcon.myImage.color.a, 3);

        // A locked mission ignores the click; an unlocked one is chosen.
        b[2].button2.onClick.Invoke();
        // The locked entry's click leaves the same list copy showing.
        Assert.Same(screen, Current<MissionSelectScreen>(template));
        b[1].button2.onClick.Invoke();
        Host.Step(0.05f);
        // Mission 1's details replace the list after a frame.
        Assert.Equal("Coins of the carnival", Current<MissionDetailsScreen>(details).missionName.text);

        // Back to a fresh list, then mission 0: its own texts, and Play uses a life for the story screen, music off.
        Go("toMissions");
        Host.Step(0.05f);
        items = Current<MissionSelectScreen>(template).items;
        // The list is rebuilt with its four entries, not extended.
        Assert.Equal(4, items.childCount);
        // An entry and the details screen hidden and shown again still answer their buttons.
        items.GetChild(0).gameObject.SetActive(false);
        items.GetChild(0).gameObject.SetActive(true);
        items.GetChild(0).GetComponent<MissionSelectBtn>().button2.onClick.Invoke();
        Host.Step(0.05f);
        var shown = Current<MissionDetailsScreen>(details);
        Assert.Equal("Beach run", shown.missionName.text);
        MonoBehaviorSingleton<AudioManager>.Instance.PlayMusic("Location1");
        int lives = account.playerSettings.Lifes;
        // The same re-enable check, for the details screen's play button.
        shown.gameObject.SetActive(false);
        shown.gameObject.SetActive(true);
        shown.playButton.onClick.Invoke();
        // Play on the details screen spends one life and stops the location music for the Play
        // clip.
        Assert.Equal(lives - 1, account.playerSettings.Lifes);
        Assert.True(Current<Probe>(story) != null && !Playing("Location1") && Playing("Play"));
    }

    /// <summary>
    /// Loaded once and reused, so every Details call looks up the same template name.
    /// </summary>
    GameObject detailsTemplate;

    /// <summary>The details of that mission, shown by their transition.</summary>
    MissionDetailsScreen Details(int mission, bool primaryDone = false, bool secondaryDone = false, int location = 1)
    {
        // Location and mission are set on the account before the transition, because the details
        // screen reads the current mission from there.
        account.SetActualLocationId(location);
        account.SetActualMissionId(mission);
        var m = MissionManager.Instance.Locations[location].Missions[mission];
        (m.PrimaryObjective.completed, m.SecondaryObjective.completed) = (primaryDone, secondaryDone);
        // ??= loads the prefab only on the first call of a test.
        detailsTemplate ??= Load("MissionDetails");
        Go("MissionSelected");
        // One frame lets the screen fill its texts and card before the test reads them.
        Host.Step(0.05f);
        return Current<MissionDetailsScreen>(detailsTemplate);
    }

    /// <summary>
    /// The first Card under the screen's card slot, or null if none was spawned.
    /// </summary>
    static Card CardOf(MissionDetailsScreen s) => s.cardParent.GetComponentInChildren<Card>();

    [Fact]
    public void MissionDetailsShowTheMissionAndPlayMissionBtnSkipsTheLife()
    {
        Boot();
        account.playerGameState.firstMissionWon = true;
        var story = Screen("Story", "toStoryScreen");
        var screen = Details(0);
        Assert.Equal(("Beach run", "Run 300 m", "2"), (screen.missionName.text, screen.ObjectiveDescriptionTxt.text, screen.ObjectiveReward.amountText.text));
        Assert.Same(screen.DistanceObjectiveIcon, screen.ObjectiveIcon.texture);
        // The distance icon is drawn at a height of 72.
        Assert.Equal(72f, screen.ObjectiveIcon.GetComponent<RectTransform>().sizeDelta.y, 3);
        Assert.True(screen.ObjectiveReward.hardCashIcon.activeSelf && !screen.ObjectiveReward.lifeIcon.activeSelf);
        Assert.Equal(("MainQuest", false, "Flying Kick"), (Shown(CardOf(screen).layout), CardOf(screen).lockedMark.activeSelf, CardOf(screen).nameText.text));
        // Neither the message nor the first boost button shows for an open, unlocked mission.
        Assert.False(screen.transform.Find("Message").gameObject.activeSelf || screen.addBoostBtns[0].gameObject.activeSelf);

        // PlayMissionBtn: the story screen straight away, with the button sound and no life used.
        int lives = account.playerSettings.Lifes;
        // PlayMissionBtn goes to the story screen directly and keeps the life count unchanged.
        C<Button>("PlayMission", typeof(PlayMissionBtn)).onClick.Invoke();
        Assert.True(Current<Probe>(story) != null && Playing("Button"));
        Assert.Equal(lives, account.playerSettings.Lifes);

        // TutoraMissionDetails shows its message once.
        var tutora = new GameObject("Tutora");
        // The object stays inactive until its fields are wired, so the component's enable code
        // sees the button and the text.
        tutora.SetActive(false);
        var t = tutora.AddComponent<TutoraMissionDetails>();
        (t.nextMessageBtn, t.text) = (C<Button>("Next"), C<GUI3DText>("Message"));
        tutora.SetActive(true);
        t.nextMessageBtn.onClick.Invoke();
        // One click shows the final message and hides the next button, so the message cannot be
        // shown a second time.
        Assert.Equal("Win missions to level up your cards and unlock new locations!", t.text.text);
        Assert.False(t.nextMessageBtn.gameObject.activeSelf);
    }

    [Fact]
    public void MissionDetailsGatesPlayByLevelLivesAndCharacter()
    {
        Boot();
        account.playerGameState.firstMissionWon = true;
        var story = Screen("Story", "toStoryScreen");
        // The three popups are made before any click so that the screen can open them by name.
        var levelPopup = Popup("TutoraMessageMissionDetails");
        var lifePopup = Popup("PurchaseLife");
        var cardPopup = Popup("ErrorPopup");

        // Mission 1 needs level 2: the card wobbles and the popup tells the level.
        var screen = Details(1);
        Assert.Equal("You need level 2 to play this mission", screen.cardMessageText.text);
        Assert.True(screen.dimmer.activeSelf);
        screen.playButton.onClick.Invoke();
        var wobble = screen.cardParent.GetComponentInChildren<OscillateRotation>();
        // Clicking a mission above the player's level turns on a 3-degree wobble and opens the
        // level popup, with no transition.
        Assert.True(wobble.enabled && wobble.amplitudeEuler == 3f && levelPopup.IsOpen);
        Assert.Equal("You need level 2 to play this mission", levelPopup.messageText.text);
        Run(0.2f);
        // After 0.2 s the card has rotated away from identity (w is not 1), so the wobble is
        // running.
        Assert.NotEqual(1f, wobble.transform.localRotation.w);
        Assert.Null(Current<Probe>(story));

        // No life: the purchase popup; OkOption buys one and plays it.
        account.playerSettings.Lifes = 0;
        // With no lives and the next life an hour away, play must go through the purchase popup.
        account.playerSettings.NextDateGainLive = DateTime.Now.AddHours(1);
        screen = Details(0);
        screen.playButton.onClick.Invoke();
        // Cancel leaves the player on the details screen.
        lifePopup.Close(PopupResult.Cancel, false);
        Assert.Null(Current<Probe>(story));
        screen.playButton.onClick.Invoke();
        Assert.True(lifePopup.IsOpen);
        lifePopup.Close(PopupResult.OkOption, false);
        Assert.NotNull(Current<Probe>(story));
        // OkOption buys a life and spends it at once, so the count ends at 0 again.
        Assert.Equal(0, account.playerSettings.Lifes);

        // Side quest of mission 1 needs BicycleKick: the card says so, saved as seen.
        screen = Details(1, primaryDone: true);
        // The side quest gets the SideQuest card, the dimmer and a reward of 3.
        Assert.Equal(("SideQuest", true, "3"), (Shown(CardOf(screen).layout), screen.dimmer.activeSelf, screen.ObjectiveReward.amountText.text));
        Assert.Equal("Only Bicycle Kick can play this side quest", screen.cardMessageText.text);
        Assert.Same(screen.TimeObjectiveIcon, screen.ObjectiveIcon.texture);
        // Played with another character: the "card needed" popup, and no life used.
        account.playerSettings.Lifes = 1;
        screen.playButton.onClick.Invoke();
        // The wrong character opens the card popup and no life is taken.
        Assert.Equal(("Only Bicycle Kick can play this side quest", 1), (cardPopup.messageText.text, account.playerSettings.Lifes));
        Assert.False(lifePopup.IsOpen);
        account.playerGameState.sideQuest = false;
        // The reload proves that the details screen saved the side-quest flag as seen.
        account.Load();
        Assert.True(account.playerGameState.sideQuest);

        screen = Details(1, primaryDone: true, secondaryDone: true);
        // With both objectives done, the card is Normal, the dimmer is off and the done mark
        // shows.
        Assert.Equal(("Normal", false, true), (Shown(CardOf(screen).layout), screen.dimmer.activeSelf, screen.ObjectiveDone.activeSelf));

        // The last location's boss has no next location to name.
        screen = Details(3, location: 2);
        // Location 2 is the last one, so its boss reward hides the next-location part.
        Assert.Equal(("The castle boss", "8", false), (screen.missionName.text, screen.ObjectiveReward.amountText.text, screen.ObjectiveReward.locationReward.activeSelf));
    }

    [Fact]
    public void TutorialContextsGateTheButtons()
    {
        Boot();
        // Before the first win the list hands its first play button, and the details leave only play usable.
        var select = Load("MissionSelect");
        Go("toMissions");
        var list = Current<MissionSelectScreen>(select);
        var first = list.items.GetChild(0).GetComponent<MissionSelectBtn>();
        // The list hands its first entry's play button to the tutorial context, so the tutorial
        // can point at it.
        Assert.Same(first.button2, list.GetComponent<MissionSelectScreenTutorialContext>().playBtn);
        var ctx = Details(0).GetComponent<MissionDetailsTutorialContext>();
        Assert.Equal((true, false, false, false), (ctx.playBtn.interactable, ctx.boostXp.interactable, ctx.boostCoin.interactable, ctx.cardParent.activeSelf));

        // Enough missions won: the boost tutorial starts, boosts usable and play not; a boost asks for its purchase.
        account.playerGameState.firstMissionWon = true;
        // Wins the number of missions that the setting requires, so the check for the boost
        // tutorial passes.
        for (int i = 0; i < Setting("MissionsToCompleteForBoostTutorial"); i++)
        {
            account.CreateMission(1, i);
            account.GetLocationProgress(1).Missions[i].PrimaryObjective = true;
        }
        var boosts = Screen("Boosts", "purchaseboostfrommission");
        ctx = Details(0).GetComponent<MissionDetailsTutorialContext>();
        Assert.Equal((false, true, true), (ctx.playBtn.interactable, ctx.boostXp.interactable, ctx.boostCoin.interactable));
        ctx.boostCoin.onClick.Invoke();
        // The coin boost goes to the boosts screen in MissionDetails mode with id "BoostCoin".
        var got = (ScreenParameters)Current<Probe>(boosts).got;
        Assert.Equal((ScreenMode.MissionDetails, "BoostCoin"), (got.mode, got.id));

        account.playerGameState.tutorialBoostDone = true;
        // With the boost tutorial marked done, Check returns the flow to None.
        FlowTutorialManager.Instance.Check();
        Assert.Equal(FlowStates.None, FlowTutorialManager.Instance.State);
    }

    [Fact]
    public void LivesComeBackOverTimeUpToTheMaximum()
    {
        Boot();
        var lives = LivesManager.Instance;
        int max = Setting("MaxLifes");
        var settings = account.playerSettings;
        // Two lives are spent; the Step lets LivesManager save and schedule the next gain.
        lives.LifeConsumed();
        lives.LifeConsumed();
        Host.Step(0.05f);
        Assert.Equal(max - 2, settings.Lifes);
        // The next gain is about secondsToGainLife ahead; the 60 s margin allows for the time the
        // test takes to run.
        Assert.True(settings.NextDateGainLive > DateTime.Now.AddSeconds(lives.secondsToGainLife - 60));
        // A gain date one minute in the past gives back exactly one life on the next frame.
        settings.NextDateGainLive = DateTime.Now.AddSeconds(-60);
        Host.Step(0.05f);
        Assert.Equal(max - 1, settings.Lifes);
        // Ten hours in the past is worth more than the missing life, but the count stops at
        // MaxLifes.
        settings.NextDateGainLive = DateTime.Now.AddHours(-10);
        Host.Step(0.05f);
        Assert.Equal(max, settings.Lifes);
        settings.Lifes = 0;
        // canPlay is false at zero lives.
        Assert.False(lives.canPlay);
        lives.AddLife(2);
        account.Load();
        // AddLife(2) counts from zero and is saved, so a reload reads 2.
        Assert.Equal(2, account.playerSettings.Lifes);
    }

    [Fact]
    public void IncentivesPromptOneAtATime()
    {
        Boot();
        // Starts logged out, so the log-in incentive applies.
        SocialSignIn.LogOut();
        // Five sessions in a row count as enough sessions for the incentives to prompt.
        account.playerSettings.contSessions = 5;
        var facebook = Popup("LoginFacebook");
        var rate = Popup("Rate", typeof(RatePopUp));
        Screen("A", "toA");
        Screen("B", "toB");
        Make("Incentives", typeof(Incentives));
        Host.Step(0.05f);
        // Mission id 3 of location 1 is the one on which the rate prompt may show.
        MissionManager.Instance.StartMission(1, 3);

        // The log-in prompt comes first and holds the rate prompt back while open; Yes logs in.
        Go("toA");
        Assert.True(facebook.IsOpen);
        // While the log-in popup is open, a further transition must not stack the rate popup on
        // it.
        Go("toB");
        Assert.False(rate.IsOpen);
        // Makes the next log-in succeed with that user id.
        SocialSignIn.GrantNextLogIn("friend-1");
        facebook.Close(PopupResult.Yes, false);
        Assert.Equal("friend-1", account.facebookData.UserId);

        // On mission id 3 the rate prompt: Yes opens the store page and stops asking.
        Go("toA");
        rate.Close(PopupResult.Yes, false);
        // Yes opens the app store's page and marks the app as rated, so later transitions stay
        // quiet.
        Assert.StartsWith("market://details", Application.openedURL);
        Assert.True(account.playerSettings.RatedApp);
        Go("toB");
        Assert.False(rate.IsOpen || facebook.IsOpen);

        // Not on mission id 2; "don't ask again" is saved and closes with Cancel.
        account.playerSettings.RatedApp = false;
        // On mission id 2 no rate prompt shows, even with RatedApp cleared.
        MissionManager.Instance.StartMission(1, 2);
        Go("toA");
        Assert.False(rate.IsOpen);
        MissionManager.Instance.StartMission(1, 3);
        Go("toB");
        // DontAskAgain closes the popup and saves the flag while leaving RatedApp false.
        rate.GetComponent<RatePopUp>().DontAskAgain();
        Assert.False(rate.IsOpen);
        account.Load();
        Assert.True(account.playerSettings.RateAppDontAskAgain && !account.playerSettings.RatedApp);
        // Sign-in is reached through static calls, so the test logs out again to leave it as it
        // started.
        SocialSignIn.LogOut();
    }

    [Fact]
    public void SmallUiBehaviours()
    {
        // A sprite with an alpha split texture, so each sprite swap is visible in the material's
        // _AlphaTex.
        Sprite Alpha() => new Sprite { associatedAlphaSplitTexture = new Texture2D(4, 4) };
        var image = C<Image>("Btn");
        // The material shared before the ETC components are added, compared below to show that
        // they make a copy.
        var shared = image.material;
        var sprite = image.sprite = Alpha();
        var etc = image.gameObject.AddComponent<ETCImage>();
        // grayScale is private; it is set through reflection before UpdateGrayScale applies it as
        // _GrayScale = 1.
        typeof(ETCImage).GetField("grayScale", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(etc, true);
        etc.UpdateGrayScale();
        var button = image.gameObject.AddComponent<Button>();
        var etcButton = image.gameObject.AddComponent<ETCButton>();
        Assert.NotSame(shared, image.material);
        Assert.Equal((sprite.associatedAlphaSplitTexture, 1f), (image.material.GetTexture("_AlphaTex"), image.material.GetFloat("_GrayScale")));

        // Pointer events reapply the alpha texture; so does a flip of interactable, and nothing else.
        var pressed = image.overrideSprite = Alpha();
        // Pointer down takes the pressed override sprite's alpha texture at once; null event data
        // is enough.
        etcButton.OnPointerDown(null);
        var disabled = image.overrideSprite = Alpha();
        // Changing the override sprite again and stepping a frame leaves the pressed texture, as
        // nothing reapplies it.
        Host.Step(0.02f);
        Assert.Same(pressed.associatedAlphaSplitTexture, image.material.GetTexture("_AlphaTex"));
        // Flipping interactable reapplies the alpha texture from the current override sprite.
        button.interactable = false;
        Host.Step(0.02f);
        Assert.Same(disabled.associatedAlphaSplitTexture, image.material.GetTexture("_AlphaTex"));

        // 12 degrees each 0.025 s of unscaled time, one turn a frame, the leftover kept.
        Time.timeScale = 0f;
        var wait = Make("Wait", typeof(WaitIconRotation));
        // Each 0.03 s frame turns 12 degrees once and keeps 0.005 s, so five frames give 60
        // degrees and 0.025 s left over.
        for (int i = 0; i < 5; i++) Host.Step(0.03f);
        Assert.Equal(60f, wait.transform.localRotation.eulerAngles.z, 2);
        // 0.001 s more brings the leftover to 0.026 s, at least 0.025, so one more turn gives 72
        // degrees.
        Host.Step(0.001f);
        Assert.Equal(72f, wait.transform.localRotation.eulerAngles.z, 2);
        Time.timeScale = 1f;

        var icon = C<SideQuestIcon>("Hint", typeof(OscillatePosition), typeof(Image), typeof(Shadow), typeof(GUI3DText));
        (icon.animPos, icon.myImage, icon.shadow, icon.txt) = (icon.GetComponent<OscillatePosition>(), icon.GetComponent<Image>(), icon.GetComponent<Shadow>(), icon.GetComponent<GUI3DText>());
        icon.StartAnim();
        // 1.75 s in, the hint is still fully opaque.
        Run(1.75f, 0.25f);
        Assert.Equal(1f, icon.myImage.color.a, 3);
        Run(1f, 0.25f);
        // At 2.75 s the image is half faded, and the shadow and text have faded with it to 0.46.
        Assert.Equal((0.5f, 0.46f, 0.46f), (icon.myImage.color.a, (float)Math.Round(icon.shadow.effectColor.a, 3), (float)Math.Round(icon.txt.color.a, 3)));
        Run(1f, 0.25f);
        // By 3.75 s the fade has ended: the icon and its position bob are disabled and alpha is 0.
        Assert.False(icon.enabled || icon.animPos.enabled);
        Assert.Equal(0f, icon.myImage.color.a, 3);
        // A second start shows it again and replays the fade.
        icon.StartAnim();
        Assert.Equal(1f, icon.myImage.color.a, 3);
        Run(2.75f, 0.25f);
        Assert.Equal(0.5f, icon.myImage.color.a, 3);
    }

    [Fact]
    public void TextsFallBackWhenTheSectionOrIdIsMissing()
    {
        // Localization needs no Boot, so this test starts no backend.
        var loc = GUI3DLocalization.Instance;
        Assert.Equal("Europe", loc.GetText("Locations", "LocationEurope", "!BAD_TEXT"));
        // The default text is returned when the id is missing, and also when the section is
        // missing.
        Assert.Equal("!BAD_TEXT", loc.GetText("Locations", "Nowhere", "!BAD_TEXT"));
        Assert.Equal("!BAD_TEXT", loc.GetText("NoSuchSection", "LocationEurope", "!BAD_TEXT"));
    }

    /// <summary>The profile, booted on a backend stand-in of its own.</summary>
    void Boot()
    {
        backend = BackendServer.Start();
        account = Boot(backend.BaseUrl);
    }

    public override void Dispose()
    {
        // base.Dispose runs first and the backend is stopped after it; tests that never booted
        // leave backend null.
        base.Dispose();
        backend?.Dispose();
    }
}
