/// <summary>
/// Runs the tutorial level at location 0, mission 0, with one connector. While Playing, each Update
/// checks whether the current chunk is the end chunk. A death resets the mission and the level in
/// place instead of ending the run. Reaching the end marks the tutorial done and switches to
/// location 1. It then hands over to survival through InitSurvivalFromTutorial, a GUI transition
/// and a popup, and saves the account.
/// </summary>
public class TutorialGameLogic : IGameLogic
{
    GameLogicState currentState;

    public TutorialGameLogic()
    {
    }

    public void Start()
    {
        int locationId = 0;
        int missionId = 0;

        MonoBehaviorSingleton<PlayerAccount>.Instance.SetActualLocationId(locationId, false);
        MonoBehaviorSingleton<PlayerAccount>.Instance.SetActualMissionId(missionId, true);

        MonoBehaviorSingleton<MissionManager>.Instance.StartMission(locationId, missionId);
        // Set before Reset, which rebuilds the level chunks.
        MonoBehaviorSingleton<LevelRandomManager>.Instance.SetConnectorsToInstantiate(1);

        // Distance is reset only here; Reset leaves distance alone, so a death does not clear it.
        MonoBehaviorSingleton<DistanceManager>.Instance.Reset();

        Reset();

        currentState = GameLogicState.Playing;
    }

    public GameLogicState Update()
    {
        switch (currentState)

        {
            case GameLogicState.Playing:
                Playing();
                break;
        }

        return currentState;
    }

    void Playing()
    {
        if (MonoBehaviorSingleton<MissionManager>.Instance.IsCurrentChunkEnd())
        {
            Win();
        }
    }

    public void PlayerDead()
    {
        // Deaths after Stop are ignored; otherwise the mission and level restart without leaving
        // the tutorial.
        if (currentState != GameLogicState.Stopped)
        {
            MonoBehaviorSingleton<MissionManager>.Instance.Reset(true);
            Reset();
        }
    }

    #region IGameLogic implementation

    public void Win()
    {
        AnalyticsManager.LogEvent("FINISHED_TUTORIAL_GAMEPLAY");

        // Location 1 is set on the account and as the survival location, so the survival run that
        // follows starts there.
        MonoBehaviorSingleton<PlayerAccount>.Instance.SetActualLocationId(1, true);
        MonoBehaviorSingleton<PlayerAccount>.Instance.playerGameState.isTutorialGamePlayDone = true;
        MonoBehaviorSingleton<LevelRandomManager>.Instance.SetCurrentSurvivalLocation(1);
        InitSurvivalFromTutorial();

        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("StartGame");
        GUI3DPopupManager.Instance.ShowPopup("TutorialFinished");

        MonoBehaviorSingleton<PlayerAccount>.Instance.Save();
    }

    void InitSurvivalFromTutorial()
    {
        // The Regular enemy tutorial is marked as shown before the game mode switches to survival.
        MonoBehaviorSingleton<PlayerAccount>.Instance.playerGameState.SetEnemyTutorialShown(EnemyType.Regular);
        MonoBehaviorSingleton<GameLogic>.Instance.SetGameMode(GameLogic.GameMode.SurvivalFromTutorial);
        MonoBehaviorSingleton<PowerUpManager>.Instance.StartGame();
        MonoBehaviorSingleton<BoostManager>.Instance.StartGame();
        MonoBehaviorSingleton<BossGameManager>.Instance.Reset();
        // Distance is initialised from the player's current position rather than reset to the
        // origin.
        MonoBehaviorSingleton<DistanceManager>.Instance.InitFromTutorial(CharHelper.GetPlayerTransform().position);

        // The tutorial mission is stopped last, after the survival managers have been started.
        MonoBehaviorSingleton<MissionManager>.Instance.Stop();
    }

    public void Lose()
    {

    }

    /// <summary>
    /// Only the state and the score timer stop here; the player and distance counting are left as
    /// they are.
    /// </summary>
    public void Stop()
    {
        currentState = GameLogicState.Stopped;
        MonoBehaviorSingleton<ScoreManager>.Instance.StopTime();
    }

    /// <summary>
    /// Shared by Start and PlayerDead: restores bosses, balls, score and timer, puts the player at
    /// the origin and rebuilds chunks, but leaves distance and the mission to the callers.
    /// </summary>
    public void Reset()
    {
        MonoBehaviorSingleton<BossGameManager>.Instance.Reset();
        MonoBehaviorSingleton<BallManager>.Instance.SetBallsOff();
        MonoBehaviorSingleton<ScoreManager>.Instance.Reset();
        MonoBehaviorSingleton<ScoreManager>.Instance.StartTime();

        if (CharHelper.IsPlayerAvailable())
        {
            CharHelper.GetCharSkin().ResetBlink();
            CharHelper.GetPlayerCharacter().CharacterStateMachine.ResetChar(true);
            CharHelper.GetPlayerCharacter().CharacterStateMachine.Restart();
            CharHelper.GetPlayerTransform().position = UnityEngine.Vector3.zero;
        }

        MonoBehaviorSingleton<LevelRandomManager>.Instance.reset(false, true);
    }

    public void Resume()
    {
        UnityEngine.Debug.LogWarning("shouldnt enter here");
        currentState = GameLogicState.Playing;
    }
    #endregion
}
