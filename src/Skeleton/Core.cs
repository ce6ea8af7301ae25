// SKELETON (temporary): compile-only declarations of the core area; each is replaced by its real class and deleted from here.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonoBehaviorSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance => throw new NotImplementedException();
    public static bool IsAvailable() => throw new NotImplementedException();
    protected bool setToNullAfterDestroy = true;
    protected bool Destroyed => throw new NotImplementedException();
    protected virtual void Initialize() => throw new NotImplementedException();
    protected virtual void Destroy() => throw new NotImplementedException();
}

public class MasterListEntry
{
    public string Id;
    public virtual void InitFromJson(Hashtable ht) => throw new NotImplementedException();
}

public class MasterList<TList, TEntry> where TList : MasterList<TList, TEntry>, new() where TEntry : MasterListEntry, new()
{
    public MasterList(string key) => throw new NotImplementedException();
    public static TList Instance => throw new NotImplementedException();
    public TEntry GetEntryById(string id) => throw new NotImplementedException();
    public static void ReadFromServer(Action<bool, TList> callback) => throw new NotImplementedException();
}

public class GameServer : MonoBehaviorSingleton<GameServer>
{
    protected virtual void InitializeMasterLists() => throw new NotImplementedException();
    public virtual void Update() => throw new NotImplementedException();
}

public static class CurrentBundleVersion
{
    public static string version => throw new NotImplementedException();
    public static void Serialize(Hashtable ht) => throw new NotImplementedException();
    public static string Deserialize(Hashtable ht) => throw new NotImplementedException();
}

public static class StringUtil
{
    public static string EncodeTo64(string s) => throw new NotImplementedException();
    public static string DecodeFrom64(string s) => throw new NotImplementedException();
}

public static class Utils
{
    public static string GetDeviceUniqueId() => throw new NotImplementedException();
}

namespace ObneLioSDK
{
    public static class Hasher
    {
        public static string HashBySHA256(string s) => throw new NotImplementedException();
    }
}

public class CounterTimer
{
    public CounterTimer(float length) => throw new NotImplementedException();
    public bool Finished => throw new NotImplementedException();
    public void Update(float dt) => throw new NotImplementedException();
    public void Reset() => throw new NotImplementedException();
    public void ResetToLength(float length) => throw new NotImplementedException();
}

public class Wallet
{
    public int SoftCash;
    public int HardCash;
    public bool CanPurchaseHard(int amount) => throw new NotImplementedException();
    public void Serialize(Hashtable ht) => throw new NotImplementedException();
    public void Deserialize(Hashtable ht) => throw new NotImplementedException();
}

public class PlayerGameState
{
    public bool firstMissionWon, tutorialBoostDone, tutorialBoostStarted, firstTimeSurvivalDeath, isTutorialGamePlayDone, sideQuest, allLocationsUnlocked, buyfreeCard;
    public void SetEnemyTutorialShown(EnemyType type) => throw new NotImplementedException();
    public void Serialize(Hashtable ht) => throw new NotImplementedException();
    public void Deserialize(Hashtable ht) => throw new NotImplementedException();
}

public struct JalbetiaDefinition
{
    public MessiTypes jalbetiaType;
}

public class JalbetiaDefinitionsManager : MonoBehaviorSingleton<JalbetiaDefinitionsManager>
{
    public Dictionary<RarityTypes, List<MessiTypes>> messiPerRarity;
    public JalbetiaDefinition GetJalbetiaDefinition(int type) => throw new NotImplementedException();
}

public enum ShopItemType { PowerUp }

public class ItemDef
{
    public ShopItemType itemType;
    public int priceSoftCash;
    public int priceHardCash;
}

public class BundleDef
{
    public int[] ProbabilitiesPerRarity;
    public int CardsCount;
}

public class Shop
{
    public static Shop Instance => throw new NotImplementedException();
    public void BuyItem(ItemDef item) => throw new NotImplementedException();
}

public enum AchievementsType { Location }

public class AchievementsManager
{
    public static AchievementsManager Instance => throw new NotImplementedException();
    public void CheckAchievementsDone(AchievementsType type) => throw new NotImplementedException();
}
