/*
 * Runs whole game modes against a local backend: the tutorial, survival with its losing and revive
 * paths, mission objectives, and the experience and score given when a run ends. GameScene builds
 * what GameLogic needs and steps once so GameLogic starts: the player on a long ground, location
 * music, the Game screen, and the TutorialFinished and Revive popups. Tests then kill the player
 * with Kill, read the mission, distance and score singletons, and load a second PlayerAccount from
 * the save to confirm what was kept.
 */
using System.Linq;
using Backend;
using MessiGamesSDK;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

/// <summary>Game modes (tutorial and survival through GameLogic), missions and the run's managers.</summary>
public class GameModesTests : GameTest
{
    /// <summary>
    /// A fresh backend for each test instance; Dispose stops it before the shared teardown runs.
    /// </summary>
    readonly BackendServer backend = BackendServer.Start();

    public override void Dispose()
    {
        backend.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Shortcuts to the shared singletons the tests read between steps.
    /// </summary>
    static MissionManager Missions => MonoBehaviorSingleton<MissionManager>.Instance;
    static DistanceManager Distance => MonoBehaviorSingleton<DistanceManager>.Instance;
    static ScoreManager Score => MonoBehaviorSingleton<ScoreManager>.Instance;

    PlayerAccount Boot() => Boot(backend.BaseUrl);

    /// <summary>The player as its scene holds it, standing on a ground of layer 8.</summary>
    static Transform MakePlayer()
    {
        var ground = Make("Ground", typeof(BoxCollider));
        ground.layer = 8;
        // One box 1200 long centred at z 500 with its top at 0, so it reaches from z -100 to 1100
        // and runs of several hundred units stay on it.
        ground.transform.position = new Vector3(0, -0.5f, 500);
        ground.GetComponent<BoxCollider>().size = new Vector3(20, 1, 1200);
        var player = Make("Player", typeof(CharacterController), typeof(Animator), typeof(CharSkin), typeof(Character), typeof(CharStateMachine));
        player.GetComponent<CharacterController>().height = 2.1f;
        player.GetComponent<CharacterController>().center = new Vector3(0, 1.1f, 0);
        return player.transform;
    }

    /// <summary>The game scene: player, location music, the screen "StartGame" leads to, the popups, GameLogic.</summary>
    static Transform GameScene()
    {
        var player = MakePlayer();
        var audio = Make("AudioManager", typeof(AudioManager)).GetComponent<AudioManager>();
        audio.Mixer = new AudioMixer();
        // Clips are loaded by location name; the survival test checks the playing music against
        // these names.
        audio.locationsMusic = new[] { "Location1", "Location2" }.Select(n => Resources.Load<AudioClip>("Audio/Music/" + n)).ToArray();
        var game = Make("Game", typeof(GUI3D));
        game.GetComponent<GUI3D>().transitions = new[] { "StartGame" };
        // The Game screen starts inactive; the tutorial test expects it to be active by the
        // tutorial's end.
        game.SetActive(false);
        Make("TutorialFinished", typeof(GUI3DPopup)).SetActive(false);
        Make("Revive", typeof(GUI3DPopup)).SetActive(false);
        Make("GameLogic", typeof(GameLogic));
        // One step so GameLogic starts and picks the game mode.
        Host.Step(0.05f);
        return player;
    }

    static GUI3DPopup Popup(string name) => GUI3DPopupManager.Instance.GetPopup(name);

    /// <summary>
    /// Kills the player with an upward throw, as a killing surface would.
    /// </summary>
    static void Kill(Transform player) => player.GetComponent<CharStateMachine>().KillPlayer(Vector3.up, 1000, DeathType.KILLING_SURFACE);

    [Fact]
    public void TutorialRunsToItsEndChunkThenSurvivalGoesOn()
    {
        var account = Boot();
        var player = GameScene();
        Assert.Same(Missions.Locations[0].Missions[0], Missions.CurrentMission);
        Assert.Equal(0, account.playerSettings.ActualLocationID);
        var level = MonoBehaviorSingleton<LevelRandomManager>.Instance;
        // Chunks at z 25 and z 75: the tutorial's end chunk is the one holding 75.
        Assert.False(level.GetChunkAt(new Vector3(0, 0, 25)).IsEnd);
        Assert.True(level.GetChunkAt(new Vector3(0, 0, 75)).IsEnd);

        Run(2f);
        Assert.True(player.position.z > 10);
        // A death in the tutorial puts the player back near the start and does not finish it.
        Kill(player);
        Host.Step(0.05f);
        Assert.True(player.position.z < 1);
        Assert.False(account.playerGameState.isTutorialGamePlayDone);

        Assert.True(Host.StepUntil(() => account.playerGameState.isTutorialGamePlayDone, 10f, 0.05f));
        float endZ = player.position.z;
        // The end is reached between z 50 and 51, and finishing moves the account to location 1.
        Assert.InRange(endZ, 50f, 51f);
        Assert.Equal(1, account.playerSettings.ActualLocationID);
        Assert.NotNull(GUI3DManager.Instance.GetActiveGUI("Game"));
        Assert.True(Popup("TutorialFinished").IsOpen);
        // A fresh account read from the save sees the tutorial as done.
        var reloaded = Make("Reloaded", typeof(PlayerAccount)).GetComponent<PlayerAccount>();
        Assert.True(reloaded.playerGameState.isTutorialGamePlayDone);

        Run(6f);
        // Survival goes on past the end chunk, and its distance counts from the tutorial's end, to
        // one decimal.
        Assert.True(player.position.z > endZ + 55);
        Assert.Equal(player.position.z - endZ, Distance.Distance, 1);
        Assert.False(level.GetChunkAt(player.position).IsEnd);

        // A stopped tutorial ignores a death instead of restarting the player.
        var tutorial = new TutorialGameLogic();
        tutorial.Start();
        Run(1f);
        tutorial.Stop();
        float z = player.position.z;
        tutorial.PlayerDead();
        // Five or more units in, the position is unchanged after the death.
        Assert.True(z > 5 && player.position.z == z);
    }

    /// <summary>
    /// Names of the clips playing on music sources, inactive children included.
    /// </summary>
    static string[] Music(AudioManager am) =>
        am.GetComponentsInChildren<AudioSource>(true).Where(a => a.isPlaying && a.name.StartsWith("music")).Select(a => a.clip.name).ToArray();

    [Fact]
    public void SurvivalLosesBeforeTheFirstWinAndOffersTheReviveAfter()
    {
        var account = Boot();
        // With the tutorial done and location 2 created, survival picks location 1 or 2.
        account.playerGameState.isTutorialGamePlayDone = true;
        account.CreateLocation(2);
        int sessions = account.playerSettings.contSurvivalSessions;
        var player = GameScene();
        int location = account.playerSettings.ActualLocationID;
        Assert.InRange(location, 1, 2);
        Assert.Equal(location, MonoBehaviorSingleton<LevelRandomManager>.Instance.currentSurvivalLocation);
        Assert.Equal(new[] { "Location" + location }, Music(MonoBehaviorSingleton<AudioManager>.Instance));

        Assert.True(Host.StepUntil(() => Distance.Distance > 150, 20f, 0.05f));
        // Three coins are picked up before the death.
        for (int i = 0; i < 3; i++) Score.Collect(PickupType.SoftCash);
        MessiGames.Reported.Clear();
        Kill(player);
        Host.Step(0.05f);
        float distance = Distance.Distance;
        Run(0.5f);
        // Distance stays frozen after the death, and the player is stopped.
        Assert.Equal(distance, Distance.Distance);
        Assert.Equal(ActionCode.STOPPED, player.GetComponent<CharStateMachine>().GetCurrentState());
        Assert.Equal(sessions + 1, account.playerSettings.contSurvivalSessions);
        Assert.Equal(new[] { "trainingModeTime", "trainingModeDistance", "trainingModeMonssis", "trainingModeCoins" }, MessiGames.Reported.Select(r => r.Key));
        // The reported values, in the same order as the keys above.
        Assert.Equal(new[] { Distance.Time, distance, 0, 3 }, MessiGames.Reported.Select(r => r.Value));
        Assert.True(Leaderboards.GetBestScore(GoogleConstants.leaderboard_best_distance) >= (int)distance);
        // Range 1 multiplies by 1.0: score = distance, XP = score, 100 XP to level 2.
        var reloaded = Make("Reloaded", typeof(PlayerAccount)).GetComponent<PlayerAccount>();
        Assert.Equal(2, reloaded.GetActualCharacter().Level);
        // E.g. a distance of 160 gives level 2 with 60 XP left.
        Assert.Equal((int)distance - 100, reloaded.GetActualCharacter().XP);
        Assert.Equal((int)distance, reloaded.playerSettings.MaxScoreSurvival);
        Assert.Equal(3, reloaded.GetWallet().SoftCash);
        // Destroyed so the reloaded account does not stay in the scene for the rest of the test.
        Object.Destroy(reloaded.gameObject);

        // Once the first mission is won, a death offers the revive; setting the mode starts a new
        // run with distance 0.
        account.playerGameState.firstMissionWon = true;
        MonoBehaviorSingleton<GameLogic>.Instance.SetGameMode(GameLogic.GameMode.Survival);
        Assert.Equal(0f, Distance.Distance);
        Run(2f);
        // Exactly the revive price in hard cash, so accepting spends it all.
        account.AddHardCash(MonoBehaviorSingleton<GameLogic>.Instance.RevivePrice);
        Kill(player);
        Host.Step(0.05f);
        Assert.True(Popup("Revive").IsOpen);
        Popup("Revive").Close(PopupResult.OkOption, false);
        Assert.Equal(0, account.GetWallet().HardCash);
        distance = Distance.Distance;
        Run(2f);
        // The revived run keeps going, and the session count does not rise again.
        Assert.True(Distance.Distance > distance + 10);
        Assert.Equal(sessions + 1, account.playerSettings.contSurvivalSessions);
    }

    [Fact]
    public void ReviveDeclinedLosesTheRun()
    {
        var account = Boot();
        account.playerGameState.isTutorialGamePlayDone = account.playerGameState.firstMissionWon = true;
        int sessions = account.playerSettings.contSurvivalSessions;
        var player = GameScene();
        MonoBehaviorSingleton<GameLogic>.Instance.SetGameMode(GameLogic.GameMode.Survival);
        account.GetWallet().HardCash = 50;
        Run(1f);
        Kill(player);
        Host.Step(0.05f);
        // Declining keeps the 50 hard cash, ends the run and counts one session.
        Popup("Revive").Close(PopupResult.Cancel, false);
        float distance = Distance.Distance;
        Run(0.5f);
        Assert.Equal(distance, Distance.Distance);
        Assert.Equal(50, account.GetWallet().HardCash);
        Assert.Equal(sessions + 1, account.playerSettings.contSurvivalSessions);
    }

    [Fact]
    public void ObjectivesCheckTheRunsCountersAndStayForTheRun()
    {
        var player = MakePlayer();
        var bosses = MonoBehaviorSingleton<BossGameManager>.Instance;
        // Location 1, mission 3 is a boss mission that also unlocks the next location.
        Missions.StartMission(1, 3);
        var boss = Missions.CurrentMission;
        Assert.True(boss.isBossMission && boss.unlockNextLocation);
        Assert.False(Missions.CheckPrimaryObjectives());
        bosses.bossesDefeated = 1;
        // The primary objective needs one defeated boss, and once met it stays met for the mission
        // even after the boss manager resets.
        Assert.True(Missions.CheckPrimaryObjectives());
        bosses.Reset();
        Assert.True(Missions.CheckPrimaryObjectives());
        Assert.False(boss.SecondaryObjective.Check());
        // Resetting the missions clears that result.
        Missions.Reset(true);
        Assert.False(Missions.CheckPrimaryObjectives());
        bosses.bossesDefeated = 1;
        // After Stop, objectives no longer pass even with a boss defeated.
        Missions.Stop();
        Assert.False(Missions.CheckPrimaryObjectives());

        PlayerAccount.Instance.CreateLocation(1, false);
        PlayerAccount.Instance.CreateMission(1, 1, false);
        // Mission 1's primary objective is already saved as done, so starting it sets
        // primaryAlreadyDone.
        PlayerAccount.Instance.GetLocationProgress(1).Missions[1].PrimaryObjective = true;
        Missions.StartMission(1, 1);
        Assert.True(Missions.primaryAlreadyDone);
        var coins = Missions.CurrentMission;
        coins.PrimaryObjective.LoadDescription();
        coins.SecondaryObjective.LoadDescription();
        Assert.Equal("Collect 30 coins", coins.PrimaryObjective.Description);
        Assert.Equal("Keep running for 60 seconds", coins.SecondaryObjective.Description);
        // 29 coins fail the objective and the 30th passes it.
        for (int i = 0; i < 29; i++) Score.Collect(PickupType.SoftCash);
        Assert.False(coins.CheckPrimaryObjective());
        Score.Collect(PickupType.SoftCash);
        Assert.True(coins.CheckPrimaryObjective());
        // Time counts from StartTime: 59 s fail the secondary objective and 60 s pass it.
        Score.StartTime();
        Run(59f, 1f);
        Assert.False(coins.SecondaryObjective.Check());
        Run(1f, 1f);
        Assert.True(coins.SecondaryObjective.Check());

        Missions.StartMission(1, 0);
        player.position = Vector3.zero;
        // Distance counts from z 0 at StartCounting: z 290 is not enough and z 310 passes.
        Distance.StartCounting();
        player.position = new Vector3(0, 0, 290);
        Host.Step(0.05f);
        Assert.False(Missions.CheckPrimaryObjectives());
        player.position = new Vector3(0, 0, 310);
        Host.Step(0.05f);
        Assert.True(Missions.CheckPrimaryObjectives());
    }

    [Fact]
    public void EndSurvivalRollsLevelsOverUpToTheCapWithRangeAndRunningBoosts()
    {
        var account = Boot();
        var character = account.GetActualCharacter();
        character.Level = 29;
        character.XP = 2800;
        // A 30-minute XP boost, and a coin boost with a negative duration that is already expired,
        // so 7 coins picked up leave 7 in the wallet.
        account.MessiBoosts.ActivateBoost("boostXPx2", 30, 2);
        account.MessiBoosts.ActivateBoost("boostcoinx2", -1, 2);
        MonoBehaviorSingleton<BoostManager>.Instance.StartGame();
        var player = MakePlayer();
        // Time is stopped so the only distance is the 2000 the position is set to, which range 2
        // turns into a score of 2400.
        Time.timeScale = 0f;
        Distance.StartCounting();
        player.position = new Vector3(0, 0, 2000);
        Host.Step(0.05f);
        for (int i = 0; i < 7; i++) Score.Collect(PickupType.SoftCash);

        // Range 2 (level 29) multiplies by 1.2: score 2400; XP 2800 + 2 * 2400 = 7600 passes level 29 (2900),
        // and the 4700 left at the cap (30) are dropped. The coin boost has expired.
        MonoBehaviorSingleton<ExperienceManager>.Instance.EndSurvival();
        Assert.Equal(30, character.Level);
        Assert.Equal(0, character.XP);
        Assert.Equal(2400, account.playerSettings.MaxScoreSurvival);
        Assert.Equal(7, account.GetWallet().SoftCash);

        // From level 28 the same 4800 XP raises it once, to 29, leaving 4800 - 2800 = 2000, which
        // is short of level 29's 2900.
        character.Level = 28;
        character.XP = 0;
        MonoBehaviorSingleton<ExperienceManager>.Instance.EndSurvival();
        Assert.Equal(29, character.Level);
        Assert.Equal(4800 - 2800, character.XP);
    }
}
