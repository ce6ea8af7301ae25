// SKELETON (temporary): compile-only declarations of the game-modes area; each is replaced by its real class and deleted from here.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameLogic : MonoBehaviorSingleton<GameLogic>
{
    public enum GameMode { Tutorial, Survival, SurvivalFromTutorial }
    public GameMode PrevGameMode;
    public void SetGameMode(GameMode mode) => throw new NotImplementedException();
}

public enum ObjectiveType { None, CollectItem, Time, Distance, DefeatBoss }

public enum PickupType { SoftCash }

public class MissionReward { }

public class Objective
{
    public bool completed;
    public ObjectiveType Type;
    public PickupType PickupType;
    public string Description;
    public void LoadDescription() => throw new NotImplementedException();
}

public class Mission
{
    public int Id;
    public string Name;
    public string XML;
    public string TextIdName;
    public Objective PrimaryObjective, SecondaryObjective;
    public MissionReward PrimaryObjectiveReward, SecondaryObjectiveReward;
    public bool isBossMission, unlockNextLocation, anyJalbetiaForSideQuest;
    public MessiTypes jalbetiaTypeSideQuest;
    public int MinLevelReq;
    public bool CheckPrimaryObjective() => throw new NotImplementedException();
}

public class Location
{
    public List<Mission> Missions;
    public string LocalizationID;
}

public class MissionManager : MonoBehaviorSingleton<MissionManager>
{
    public List<Location> Locations;
    public Mission CurrentMission => throw new NotImplementedException();
    public bool primaryAlreadyDone;
    public bool CheckPrimaryObjectives() => throw new NotImplementedException();
    public void StartMission(int loc, int mis) => throw new NotImplementedException();
    public bool IsCurrentChunkEnd() => throw new NotImplementedException();
    public void Reset(bool b) => throw new NotImplementedException();
    public void Stop() => throw new NotImplementedException();
}

public class DistanceManager : MonoBehaviorSingleton<DistanceManager>
{
    public float Distance => throw new NotImplementedException();
    public float Time => throw new NotImplementedException();
    public void InitFromTutorial(Vector3 pos) => throw new NotImplementedException();
    public void Reset() => throw new NotImplementedException();
    public void StartCounting() => throw new NotImplementedException();
    public void StopCounting() => throw new NotImplementedException();
}

public class ScoreManager : MonoBehaviorSingleton<ScoreManager>
{
    public int GetCollectedCount(PickupType type) => throw new NotImplementedException();
    public int GetCollectedCountMonssis() => throw new NotImplementedException();
    public void Reset() => throw new NotImplementedException();
    public void StartTime() => throw new NotImplementedException();
    public void StopTime() => throw new NotImplementedException();
}

public class ExperienceManager : MonoBehaviorSingleton<ExperienceManager>
{
    public static int LevelCap = 30;
    public void EndSurvival() => throw new NotImplementedException();
}

public class BallManager : MonoBehaviorSingleton<BallManager>
{
    public void SetBallsOff() => throw new NotImplementedException();
}

public class BoostManager : MonoBehaviorSingleton<BoostManager>
{
    public void StartGame() => throw new NotImplementedException();
}

public class BossGameManager : MonoBehaviorSingleton<BossGameManager>
{
    public void Reset() => throw new NotImplementedException();
}

public class PowerUpManager : MonoBehaviorSingleton<PowerUpManager>
{
    public bool IsPowerUpActivated(PowerUpTypes type) => throw new NotImplementedException();
    public void StartGame() => throw new NotImplementedException();
}

public class ComboManager : MonoBehaviorSingleton<ComboManager>
{
    public void Restart() => throw new NotImplementedException();
    public void Reset() => throw new NotImplementedException();
    /// <summary>An attack took an enemy: counts it in the row, and dispatches StartComboEvent when the row is long enough.</summary>
    public void EnemyTaken() => throw new NotImplementedException();
}

public class SocialManager : MonoBehaviorSingleton<SocialManager>
{
    public void ReportScore(int score) => throw new NotImplementedException();
}
