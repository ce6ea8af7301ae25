/// <summary>
/// Runs survival mode as a state machine that Update only reads. Start, Reset and Resume set
/// Playing, and PlayerDead moves to Lose before the first mission is won and to Revive after it.
/// Reset picks a random unlocked location and restarts the managers, the player and the level
/// chunks. Lose records stats, analytics, achievements and the leaderboard score, then calls Stop,
/// which sets Stopped.
/// </summary>
public class SurvivalGameLogic : IGameLogic
{
    GameLogicState currentState;

    public SurvivalGameLogic()
    {
    }

    public void Start()
    {
        Reset();

        currentState = GameLogicState.Playing;
    }

    public GameLogicState Update()
    {
        // No work happens here; the state changes only through the other methods.
        return currentState;
    }

    public void PlayerDead()
    {
        // A player who has not yet won the first mission goes straight to Lose, and any other
        // player gets Revive.
        if (!MonoBehaviorSingleton<PlayerAccount>.Instance.playerGameState.firstMissionWon)
        {
            currentState = GameLogicState.Lose;
        }
        else
        {
            currentState = GameLogicState.Revive;
        }
    }

    #region IGameLogic implementation
    public void Win()
    {

    }

    public void Lose()
    {
        // Counts finished survival runs, once per Lose call.
        MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings.contSurvivalSessions++;

        if (!MonoBehaviorSingleton<PlayerAccount>.Instance.playerGameState.firstTimeSurvivalDeath)
        {
            MonoBehaviorSingleton<PlayerAccount>.Instance.playerGameState.firstTimeSurvivalDeath = true;
        }

        AnalyticsManager.LogEvent("LOSE_SURVIVAL", new System.Collections.Generic.Dictionary<string, object>() { { "Distance", MonoBehaviorSingleton<DistanceManager>.Instance.Distance } } );

         // Achievements
        MessiGamesManager.ReportAchievement(MessiGamesManager.TRAIN_TIME, MonoBehaviorSingleton<DistanceManager>.Instance.Time);
        MessiGamesManager.ReportAchievement(MessiGamesManager.TRAIN_DISTANCE, MonoBehaviorSingleton<DistanceManager>.Instance.Distance);
        MessiGamesManager.ReportAchievement(MessiGamesManager.TRAIN_MONSSIS, MonoBehaviorSingleton<ScoreManager>.Instance.GetCollectedCountMonssis());
        MessiGamesManager.ReportAchievement(MessiGamesManager.TRAIN_COINS, MonoBehaviorSingleton<ScoreManager>.Instance.GetCollectedCount(PickupType.SoftCash));

        // Leaderboards
        MonoBehaviorSingleton<SocialManager>.Instance.ReportScore((int)MonoBehaviorSingleton<DistanceManager>.Instance.Distance);

        MonoBehaviorSingleton<ExperienceManager>.Instance.EndSurvival();
        
        Stop();
    }

    public void Stop()
    {
        CharHelper.GetPlayerCharacter().CharacterStateMachine.Stop();
        MonoBehaviorSingleton<DistanceManager>.Instance.StopCounting();

        currentState = GameLogicState.Stopped;
        MonoBehaviorSingleton<ScoreManager>.Instance.StopTime();
    }

    public void Reset()
    {
        // With int arguments the upper bound is excluded, so with 4 locations unlocked the pick is
        // 1, 2 or 3 and location 0 is never chosen; with only 1 unlocked the result is 1.
        int randLocationId = UnityEngine.Random.Range(1, MonoBehaviorSingleton<PlayerAccount>.Instance.GetLocationsUnlocked());

        MonoBehaviorSingleton<PlayerAccount>.Instance.SetActualLocationId(randLocationId, true);
        MonoBehaviorSingleton<LevelRandomManager>.Instance.SetCurrentSurvivalLocation(randLocationId);

		MonoBehaviorSingleton<BallManager>.Instance.SetBallsOff();
        MonoBehaviorSingleton<ComboManager>.Instance.Reset();

        MonoBehaviorSingleton<PowerUpManager>.Instance.StartGame();
        MonoBehaviorSingleton<BoostManager>.Instance.StartGame();
        MonoBehaviorSingleton<BossGameManager>.Instance.Reset();
        // This first level reset runs with both flags false, before the player is repositioned;
        // the second one, with the flag set, comes after the player is at the origin.
        MonoBehaviorSingleton<LevelRandomManager>.Instance.reset(false, false);

        // Player setup is skipped when no player exists, but the level, score and distance are
        // still reset.
        if (CharHelper.IsPlayerAvailable())
        {
            CharHelper.GetCharSkin().ResetBlink();
            CharHelper.GetPlayerCharacter().CharacterStateMachine.ResetChar(true);
            CharHelper.GetPlayerCharacter().CharacterStateMachine.Restart();
            CharHelper.GetPlayerTransform().position = UnityEngine.Vector3.zero;
        }

        MonoBehaviorSingleton<LevelRandomManager>.Instance.reset(false, true);                                                        // reinstantiate chunks               
        MonoBehaviorSingleton<ScoreManager>.Instance.Reset();
        MonoBehaviorSingleton<ScoreManager>.Instance.StartTime();
        MonoBehaviorSingleton<DistanceManager>.Instance.Reset();
        MonoBehaviorSingleton<DistanceManager>.Instance.StartCounting();
        MonoBehaviorSingleton<AudioManager>.Instance.PlayMusicLocation();
        currentState = GameLogicState.Playing;
        MonoBehaviorSingleton<GameLogic>.Instance.PrevGameMode = GameLogic.GameMode.Survival;
    }

    public void Resume()
    {
        // Only the state flips back; the character, distance counting and timers halted by Stop
        // are not restarted here.
        currentState = GameLogicState.Playing;
    }
    #endregion
}
