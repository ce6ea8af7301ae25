/*
 * Checks start-up, the saved profile, the economy, boosts, missions, ads, promo codes and the SDK
 * start against a local backend that each test instance starts and disposes. Boot tests create the
 * server object, let it fetch the catalogues over HTTP and check callbacks registered before and
 * after it is ready. Profile tests write or read the base64 JSON save kept under the "data"
 * preference. The remaining tests act on a booted account and read its wallet, its boosts, the
 * save and the reported achievements. Network failure is made with a loopback port that refuses
 * connections or one that accepts them and never answers; in those cases the code becomes ready or
 * answers only after about 10 s of steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Backend;
using MessiGamesSDK;
using UnityEngine;
using Xunit;

/// <summary>Boot, profile, economy, boosts, ads, promo codes and the SDKs.</summary>
public class CoreTests : GameTest
{
    /// <summary>
    /// A fresh backend for each test instance; Dispose stops it before the shared teardown runs.
    /// </summary>
    readonly BackendServer backend = BackendServer.Start();

    /// <summary>
    /// Counts InitCatalogs calls, so a test can tell that a callback ran exactly once and was not
    /// repeated on later frames.
    /// </summary>
    class CountingInit : IInitCatalogs { public int calls; public void InitCatalogs() => calls++; }

    public override void Dispose()
    {
        backend.Dispose();
        base.Dispose();
    }

    PlayerAccount Boot() => Boot(backend.BaseUrl);

    /// <summary>A loopback port that accepts connections and never answers.</summary>
    static TcpListener Silent()
    {
        // Port 0 lets the system pick a free port; the listener is started but never accepts, so
        // clients connect and then wait with no answer.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        return l;
    }

    /// <summary>
    /// Base URL built from the port the listener was given.
    /// </summary>
    static string Root(TcpListener l) => $"http://127.0.0.1:{((IPEndPoint)l.LocalEndpoint).Port}/";

    [Fact]
    public void Boot_LoadsThe13Catalogues_ThenRunsQueuedCallbackOnce()
    {
        Backend(backend.BaseUrl);
        var server = Make("EarthRushServer", typeof(EarthRushServer)).GetComponent<EarthRushServer>();
        var init = new CountingInit();
        server.RegisterInitCatalogsCallback(init);
        // Registering while loading does not call back; the call comes once loading ends.
        Assert.Equal(0, init.calls);
        Assert.True(Host.StepUntil(() => init.calls > 0, 5f, 0.05f));
        Run(1f);
        // A further second of steps must not call it again; once ready, the server also disables
        // itself.
        Assert.Equal(1, init.calls);
        Assert.True(server.IsReady);
        Assert.False(server.enabled);

        // Spot checks of one entry from several catalogues; an unknown id gives null instead of
        // throwing.
        Assert.Equal(5, SettingsMasterList.Instance.GetEntryById("MaxLifes").IntValue);
        Assert.Equal(3000, LevelExperienceMasterList.Instance.GetEntryById("30").experience);
        Assert.Equal(15, JalbetiaMasterList.Instance.Entries.Count);
        Assert.Equal(1.5f, MultipliersPerRankMasterList.Instance.GetEntryById("3").multiplier);
        Assert.Equal(AchievementsType.Location, AchievementsMasterList.Instance.GetEntryById("unlockLocation2").Type);
        Assert.Null(SettingsMasterList.Instance.GetEntryById("NoSuchSetting"));

        // A callback registered after the server is ready runs at once, inside the register call.
        var late = new CountingInit();
        server.RegisterInitCatalogsCallback(late);
        Assert.Equal(1, late.calls);
    }

    [Fact]
    public void Boot_WithNothingListeningOrACatalogueMissing_IsReadyOnlyByItsTimeOut()
    {
        // A port is taken and closed again, so connections to it are refused.
        var closed = Silent();
        var root = Root(closed);
        closed.Stop();
        Backend(root);
        var server = Make("EarthRushServer", typeof(EarthRushServer)).GetComponent<EarthRushServer>();
        var init = new CountingInit();
        server.RegisterInitCatalogsCallback(init);
        // With the time scale at zero, the ready time-out is still expected to fire, between 9.5 s
        // and 10.5 s of steps.
        Time.timeScale = 0f;
        Run(9.5f, 0.5f);
        Assert.False(server.IsReady);
        Assert.Equal(0, init.calls);
        Run(1f, 0.5f);
        Assert.True(server.IsReady);
        Assert.Equal(1, init.calls);

        // One catalogue missing (Settings): the others load, but the server is ready only by its time-out.
        Scene.Clear();
        Time.timeScale = 1f;
        var dir = Directory.CreateTempSubdirectory().FullName;
        // Every data file except Settings.json is copied to a temp folder, and a second backend
        // serves that folder.
        foreach (var f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")).Where(f => !f.EndsWith("Settings.json")))
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        using var partial = BackendServer.Start(0, dir);
        Backend(partial.BaseUrl);
        server = Make("EarthRushServer", typeof(EarthRushServer)).GetComponent<EarthRushServer>();
        Run(9.5f, 0.5f);
        Assert.False(server.IsReady);
        Run(1f, 0.5f);
        Assert.True(server.IsReady);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void Catalogue_HttpErrorOrBadData_CallsBackFalseAndKeepsEntries()
    {
        Boot();
        var results = new List<bool>();
        // Two failing reads: a path the backend lacks, and a root ending in a query mark whose
        // answer the list cannot use; both must call back with false.
        BlackLordInfo.Instance.backendAddressRoot = backend.BaseUrl + "missing/";
        SettingsMasterList.ReadFromServer((ok, list) => results.Add(ok));
        BlackLordInfo.Instance.backendAddressRoot = backend.BaseUrl + "doi_game?";
        SettingsMasterList.ReadFromServer((ok, list) => results.Add(ok));
        Assert.True(Host.StepUntil(() => results.Count == 2, 3f, 0.05f));
        Assert.Equal(new[] { false, false }, results);
        // The entry loaded at boot survives both failed reads.
        Assert.Equal(50, SettingsMasterList.Instance.GetEntryById("RepeatedCardXP").IntValue);
    }

    [Fact]
    public void Profile_FirstStartCreates_SecondStartLoads_UniqueIdStays()
    {
        var account = Boot();
        // The first start creates the profile with these defaults and writes it to the "data"
        // preference.
        Assert.Equal(5, account.playerSettings.Lifes);
        Assert.Equal(2, account.playerSettings.contSessions);
        Assert.Equal(MessiTypes.FlyingKick, account.GetActualCharacter().jalbetiaDefinition.jalbetiaType);
        Assert.Equal(2, account.GetLocationsUnlocked());
        Assert.NotNull(account.GetLocationProgress(0).GetMissionProgress(0));
        Assert.NotNull(account.GetLocationProgress(1));
        Assert.NotEqual("", PlayerPrefs.GetString("data"));
        var id = account.GetPlayerUniqueId();
        // The unique id is the SHA-256 hash of the device identifier, and it must stay the same on
        // the second start.
        Assert.Equal(ObneLioSDK.Hasher.HashBySHA256(SystemInfo.deviceUniqueIdentifier), id);
        // Changes made before the restart, to be found again after it.
        account.playerGameState.firstMissionWon = true;
        account.AddSoftCash(250);

        // Second start with the profile up before the game server: it waits for the server.
        Scene.Clear();
        Backend(backend.BaseUrl);
        account = Make("PlayerAccount", typeof(PlayerAccount)).GetComponent<PlayerAccount>();
        Host.Step(0.05f);
        Make("EarthRushServer", typeof(EarthRushServer));
        Assert.True(Host.StepUntil(() => account.IsReady, 5f, 0.05f));
        // The session count goes from 2 on the first start to 3 on the second.
        Assert.Equal(3, account.playerSettings.contSessions);
        Assert.Equal(250, account.GetWallet().SoftCash);
        Assert.True(account.playerGameState.firstMissionWon);
        // buyfreeCard was never set, so it loads as false.
        Assert.False(account.playerGameState.buyfreeCard);
        Assert.Equal(id, account.GetPlayerUniqueId());
    }

    [Fact]
    public void Profile_1010SaveIsConvertedAndSavedInTheCurrentVersion()
    {
        // An expiry 30 minutes ahead, in the local date format DateTime.ToString gives.
        var expire = DateTime.Now.AddMinutes(30).ToString();
        // A hand-built save with no version key, a range 2 character at level 5, and a boost keyed
        // by its full item id.
        var save = new Hashtable
        {
            ["playerSettings"] = new Hashtable { ["actualCharId"] = 0, ["lifes"] = 3, ["contSessions"] = 7 },
            ["locationProgress"] = new ArrayList { new Hashtable { ["id"] = 0, ["Missions"] = new ArrayList { new Hashtable { ["id"] = 0, ["primaryObjective"] = true } } } },
            ["characterProgress"] = new ArrayList
            {
                new Hashtable { ["id"] = 0, ["level"] = 2, ["range"] = 1, ["xP"] = 150, ["cardsCount"] = 3, ["jalbetiaDefinition"] = 0,
                    ["jalbetiaBoosts"] = new Hashtable { ["boostcoinx2"] = expire } },
                new Hashtable { ["id"] = 6, ["level"] = 5, ["range"] = 2, ["jalbetiaDefinition"] = 6 },
            },
        };
        // Stored the way the account stores it: JSON, then base64.
        PlayerPrefs.SetString("data", StringUtil.EncodeTo64(MiniJSON.jsonEncode(save)));
        var mission = new Mission { unlockNextLocation = true };
        // Two locations, the first holding a mission that unlocks the next one.
        MissionManager.Instance.Locations = new List<Location> { new Location { Missions = new List<Mission> { mission } }, new Location { Missions = new List<Mission>() } };

        var account = Boot();
        // 7 stored sessions plus this start.
        Assert.Equal(8, account.playerSettings.contSessions);
        var first = account.GetCharacterById(0);
        Assert.Equal(3, first.Level);      // 150 + 2 repeated cards * 50 = 250 > 200: level 3 with 50 left
        Assert.Equal(50, first.XP);
        Assert.Equal(20, account.GetCharacterById(6).Level);   // range 2: at least level 20
        Assert.Equal(RarityTypes.Rare, account.GetCharacterById(6).jalbetiaDefinition.rarity);
        Assert.Equal(20, account.MessiBoosts.BoostMultiplier("boostcoin"));
        // The boost's expiry is carried over to within 2 s.
        Assert.InRange((DateTime.Parse(account.MessiBoosts.BoostExpireTime("boostcoin")) - DateTime.Parse(expire)).TotalSeconds, -2, 2);
        Assert.Equal(2, account.GetLocationsUnlocked());

        // After loading, the save is written back with the current version.
        var saved = (Hashtable)MiniJSON.jsonDecode(StringUtil.DecodeFrom64(PlayerPrefs.GetString("data")));
        Assert.Equal(CurrentBundleVersion.version, CurrentBundleVersion.Deserialize(saved));

        // Stopped at the last location with its unlocking mission won: no location past the list.
        ((ArrayList)save["locationProgress"]).Add(new Hashtable { ["id"] = 1, ["Missions"] = new ArrayList { new Hashtable { ["id"] = 0, ["primaryObjective"] = true } } });
        PlayerPrefs.SetString("data", StringUtil.EncodeTo64(MiniJSON.jsonEncode(save)));
        MissionManager.Instance.Locations[1].Missions.Add(mission);
        // A fresh account loading the extended save still has two unlocked locations.
        Assert.Equal(2, Make("Reloaded", typeof(PlayerAccount)).GetComponent<PlayerAccount>().GetLocationsUnlocked());
    }

    [Fact]
    public void Economy_BuyLogicAndShopPayInTheItemsCurrencyAndDeliver()
    {
        var account = Boot();
        account.AddSoftCash(1000);
        account.AddHardCash(20);
        var wallet = account.GetWallet();
        // Local helper that builds an item from its shop catalogue entry.
        ItemDef Item(string id) => new ItemDef(ShopMasterList.Instance.GetEntryById(id));

        var magnet = new BuyLogic(Item("PowerUpMagnet"));
        // RefreshData sets the price to 300 soft cash, so 1000 - 300 leaves 700.
        magnet.RefreshData("300", PlayerAccount.CashTypes.Soft);
        magnet.Buy();
        Assert.Equal(700, wallet.SoftCash);
        Assert.Equal(1, account.GetPowerUpLevel("PowerUpMagnet"));

        new BuyLogic(Item("softcash_pack")).Buy();
        // softcash_pack turns 10 hard cash into 1000 soft: 20 hard becomes 10 and 700 soft becomes
        // 1700.
        Assert.Equal((1700, 10), (wallet.SoftCash, wallet.HardCash));

        new BuyLogic(Item("boostcoinx2")).Buy();
        // The x2 coin boost costs 5 hard cash (10 becomes 5) and sets the multiplier to 2 with an
        // expiry.
        Assert.Equal(5, wallet.HardCash);
        Assert.Equal(2, account.MessiBoosts.BoostMultiplier("boostcoin"));
        Assert.NotEqual("", account.MessiBoosts.BoostExpireTime("boostcoin"));

        new BuyLogic(Item("softcash_pack")).Buy();   // 10 hard cash needed, 5 held: nothing changes
        Assert.Equal((1700, 5), (wallet.SoftCash, wallet.HardCash));
        // A revive costing 6 is refused while 5 is held; one costing 5 is accepted and spends all
        // of it.
        Assert.False(account.CanPurchaseRevive(6));
        Assert.True(account.CanPurchaseRevive(5));
        Assert.Equal(0, wallet.HardCash);
        // The save already holds the new soft cash balance.
        Assert.Contains("\"softCash\":1700", StringUtil.DecodeFrom64(PlayerPrefs.GetString("data")));
    }

    [Fact]
    public void Economy_FreeFirstBundle_SeededDraw_RepeatedCardXPRollsLevels()
    {
        var account = Boot();
        ItemDef Basic() => new ItemDef(ShopMasterList.Instance.GetEntryById("bundle_basic"));
        // Five owned characters, each at 80 XP, so a repeated card shows up as an XP gain.
        foreach (var t in new[] { MessiTypes.BicycleKick, MessiTypes.El19, MessiTypes.El30, MessiTypes.LM10, MessiTypes.Carioca })
        {
            account.CreateCharacter((int)t, t);
            account.GetCharacterByType(t).XP = 80;
        }
        // Seeds the engine's random generator; which cards are drawn below depends on this seed.
        UnityEngine.Random.InitState(7);
        Shop.Instance.BuyItem(Basic());
        Assert.Equal(0, account.GetWallet().SoftCash);   // the first bundle is free
        Assert.True(account.playerGameState.buyfreeCard);
        foreach (var t in new[] { MessiTypes.El19, MessiTypes.Carioca, MessiTypes.LM10 })   // the cards seed 7 draws
        {
            var c = account.GetCharacterByType(t);
            Assert.True(c.Repeated && c.LeveledUp);
            Assert.Equal((2, 30), (c.Level, c.XP));   // 80 + 50 = 130 > 100: level 2 with 30 left
        }
        foreach (var t in new[] { MessiTypes.BicycleKick, MessiTypes.El30 })
            Assert.Equal((1, 80, false), (account.GetCharacterByType(t).Level, account.GetCharacterByType(t).XP, account.GetCharacterByType(t).Repeated));

        // Rare only: three of the four at the cap are left out, so the fourth is drawn; at the cap the surplus is dropped.
        var rareOnly = new BundleEntry();
        // A bundle of one card with a 100% rare chance.
        rareOnly.InitFromJson(new Hashtable { ["Id"] = "rare", ["RareProbability"] = 100, ["CardsCount"] = 1 });
        foreach (var t in new[] { MessiTypes.TrainingMessi, MessiTypes.Messibot, MessiTypes.Shaolin, MessiTypes.SuperMessi })
            account.CreateCharacter((int)t, t);
        account.GetCharacterByType(MessiTypes.TrainingMessi).Level = ExperienceManager.LevelCap;
        account.GetCharacterByType(MessiTypes.Messibot).Level = ExperienceManager.LevelCap;
        account.GetCharacterByType(MessiTypes.Shaolin).Level = ExperienceManager.LevelCap;
        var super = account.GetCharacterByType(MessiTypes.SuperMessi);
        // Level 29 with 6000 XP: the repeated card takes it to the cap, where the test expects
        // level 30, 0 XP and the character finished.
        super.Level = 29;
        super.XP = 6000;
        account.AddSoftCash(500);
        // The bundle and price are swapped in: 500 held, 400 charged, 100 left.
        var item = Basic();
        (item.bundleDef, item.priceSoftCash) = (new BundleDef(rareOnly), 400);
        Shop.Instance.BuyItem(item);
        Assert.Equal(100, account.GetWallet().SoftCash);
        Assert.Equal((30, 0, true), (super.Level, super.XP, super.CharacterFinished));

        super.XP = 0;
        Shop.Instance.BuyItem(item);   // every rare at the cap: nothing to win, nothing charged
        Assert.Equal(100, account.GetWallet().SoftCash);
        Shop.Instance.BuyItem(Basic());   // 1000 needed
        Assert.Equal(100, account.GetWallet().SoftCash);
    }

    [Fact]
    public void MissionFinished_UnlocksNextLocation_ReportsLocationAchievementOnce()
    {
        // Uses MissionManager, Mission and Objective as their declarations give them.
        var account = Boot();
        // Reported achievements are cleared so that only those from this call are counted.
        MessiGames.Reported.Clear();
        // The primary objective is already completed, so finishing the mission counts as won.
        var unlocking = new Mission { unlockNextLocation = true, PrimaryObjective = new Objective { Type = ObjectiveType.None, completed = true } };
        // Three locations share the same unlocking mission.
        MissionManager.Instance.Locations = Enumerable.Range(0, 3).Select(_ => new Location { Missions = new List<Mission> { unlocking } }).ToList();

        // Besides unlocking the next location, this call is expected to add 100 soft and 2 hard
        // cash.
        account.MissionFinished(0, 40, 1, 1, 0, true, false, 100, 2);
        Assert.NotNull(account.GetLocationProgress(2));
        Assert.True(account.GetMissionPrimaryObjectiveState(1, 0));
        Assert.True(account.playerSettings.HighlightNewLocation);
        Assert.Equal((100, 2), (account.GetWallet().SoftCash, account.GetWallet().HardCash));
        Assert.Equal(new[] { "unlockLocation2" }, MessiGames.Reported.Select(r => r.Key));

        // Checking location achievements again must not report the unlock a second time.
        AchievementsManager.Instance.CheckAchievementsDone(AchievementsType.Location);
        Assert.Single(MessiGames.Reported);
    }

    [Fact]
    public void Boosts_ActivateExtendExpire_SaveAndGiveTheirMultiplier()
    {
        var account = Boot();
        var boosts = account.MessiBoosts;
        // A 60-minute x2 boost starting now, saved at once.
        boosts.BoostPurchased("boostcoinx2", 60, 2);
        var first = DateTime.Parse(boosts.BoostExpireTime("boostcoin"));
        Assert.InRange((first - DateTime.Now).TotalMinutes, 58, 61);
        Assert.Contains("boostcoinx2", StringUtil.DecodeFrom64(PlayerPrefs.GetString("data")));

        boosts.ActivateBoost("boostcoinx2", 30, 2);   // same multiplier: added to the expiry
        Assert.Equal(first.AddMinutes(30), DateTime.Parse(boosts.BoostExpireTime("boostcoin")));
        boosts.ActivateBoost("boostcoinx2", 10, 3);   // other multiplier: restarts from now
        Assert.InRange((DateTime.Parse(boosts.BoostExpireTime("boostcoin")) - DateTime.Now).TotalMinutes, 8, 11);
        Assert.Equal(3, boosts.BoostMultiplier("boostcoin"));

        // With a negative duration the boost gets no expiry and no multiplier, and it is not
        // saved.
        boosts.BoostPurchased("boostXPx2", -1, 2);
        Assert.Equal("", boosts.BoostExpireTime("boostXP"));
        Assert.Equal(0, boosts.BoostMultiplier("boostXP"));
        Assert.DoesNotContain("boostXPx2", StringUtil.DecodeFrom64(PlayerPrefs.GetString("data")));
    }

    [Fact]
    public void Ads_GetAdAndAdShowed_GetResAndErrAnswers()
    {
        Backend(backend.BaseUrl);
        var answers = new List<(bool, string)>();
        void Ask(Action call)
        {
            // Runs one call and steps until its answer arrives, so the answers stay in call order.
            int n = answers.Count;
            call();
            Assert.True(Host.StepUntil(() => answers.Count > n, 3f, 0.05f));
        }
        Ask(() => CmdGetAd.GetAd((ok, s) => answers.Add((ok, s))));
        Ask(() => CmdAdShowed.AdWasShowed(1, (ok, s) => answers.Add((ok, s))));
        // Id 99 is expected to get an error answer.
        Ask(() => CmdAdShowed.AdWasShowed(99, (ok, s) => answers.Add((ok, s))));
        Assert.True(answers[0].Item1);
        // The ad answer is JSON with id 1; its number decodes as a double.
        Assert.Equal(1, ((Hashtable)MiniJSON.jsonDecode(answers[0].Item2))["id"] is double d ? (int)d : -1);
        Assert.Equal((true, "ok"), answers[1]);
        // An [err] answer: false and the text between the markers.
        Assert.False(answers[2].Item1);
        // No bracket is left in the error text.
        Assert.Matches(@"^[^\[\]]+$", answers[2].Item2);
    }

    [Fact]
    public void PromoCodes_RedeemKnownAndUnknownCodes_ThroughTheProxySetting()
    {
        var saved = HttpClient.DefaultProxy;
        // The promo request is expected to go through HttpClient's default proxy, so pointing it
        // at the local backend routes the request there; the finally restores it for other tests.
        HttpClient.DefaultProxy = new WebProxy(backend.BaseUrl);
        try
        {
            var answers = new List<(string response, string error)>();
            PromoCodes.Instance.OnPromoCodeRedeemed += (r, e) => answers.Add((r, e));
            PromoCodes.Instance.RedeemCode("WELCOME10");
            PromoCodes.Instance.RedeemCode("NO SUCH CODE");
            Assert.True(Host.StepUntil(() => answers.Count == 2, 3f, 0.05f));
            // The two answers may arrive in either order, so each is picked by whether it carries
            // an error.
            var known = answers.Single(a => a.error == null);
            Assert.Equal(10.0, ((Hashtable)((Hashtable)MiniJSON.jsonDecode(known.response))["reward"])["hardCash"]);
            var unknown = answers.Single(a => a.error != null);
            Assert.StartsWith("404", unknown.error);
        }
        finally { HttpClient.DefaultProxy = saved; }
    }

    [Fact]
    public void AdsAndPromoCodes_TimeOutAfter10Seconds()
    {
        var silent = Silent();
        var saved = HttpClient.DefaultProxy;
        // The proxy for the promo code and the backend root for the ads both point at the silent
        // listener.
        HttpClient.DefaultProxy = new WebProxy(Root(silent));
        try
        {
            Backend(Root(silent));
            var answers = new List<string>();
            CmdGetAd.GetAd((ok, s) => answers.Add("ad " + ok + " " + s));
            CmdAdShowed.AdWasShowed(1, (ok, s) => answers.Add("shown " + ok + " " + s));
            PromoCodes.Instance.OnPromoCodeRedeemed += (r, e) => answers.Add("promo " + r + " " + e);
            PromoCodes.Instance.RedeemCode("WELCOME10");
            Run(9.5f, 0.5f);
            // Nothing answers by 9.5 s.
            Assert.Empty(answers);
            Run(1.5f, 0.5f);
            // All three have failed by 11 s; the answers are sorted because they may complete in
            // any order.
            Assert.Equal(new[] { "ad False ", "promo  TIME OUT", "shown False " }, answers.OrderBy(a => a));
        }
        finally
        {
            HttpClient.DefaultProxy = saved;
            silent.Stop();
        }
    }

    [Fact]
    public void AchievementsSdkAndAttribution_StartWithTheProfilesData()
    {
        var account = Boot();
        // Profile values the SDK start is expected to pick up.
        account.facebookData.UserId = "fb-42";
        account.playerSettings.PromoCode = "WELCOME10";
        MessiGames.Reported.Clear();
        // Creating this object starts both SDKs from the account's data.
        Make("MessiGamesManager", typeof(MessiGamesManager), typeof(AppsFlyerStartup));
        Assert.Equal(("YOUR_GAME_ID", "https://api.game-network.example/v1", "fb-42", "WELCOME10"), (MessiGames.GameId, MessiGames.ApiURL, MessiGames.FacebookId, MessiGames.PromoCode));
        MessiGamesManager.ReportAchievement(MessiGamesManager.TRAIN_COINS, 12);
        // The TRAIN_COINS constant is reported under the key trainingModeCoins.
        Assert.Equal(new KeyValuePair<string, float>("trainingModeCoins", 12), MessiGames.Reported.Single());
        // One step before the attribution checks, whose app id and callback names are read after
        // it.
        Host.Step(0.05f);
        Assert.Equal("YOUR_APP_ID", AppsFlyer.AppId);
        Assert.Equal(new[] { "AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError" }, AppsFlyer.ConversionCallbacks);
    }
}
