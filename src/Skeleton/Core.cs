// SKELETON (temporary): compile-only declarations of the core area; each is replaced by its real class and deleted from here.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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
