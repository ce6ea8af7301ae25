/*
 * Starts thirteen master list reads when the base initializes master lists, and records each
 * successful load as a bit in serverFlag. Callers register IInitCatalogs objects, which run at
 * once if the server is already ready or otherwise wait in a list. Update counts Timer down and
 * flushes that list once loading is done or time runs out, then disables the component.
 */
using UnityEngine;
using System.Collections.Generic;

public class EarthRushServer : GameServer
{
    /// <summary>
    /// Each master list gets its own power of two, so the bits can be OR'ed together without
    /// clashing.
    /// </summary>
    private enum Flags
    {
        None             =    0,
        Shop             =    1,
        BoostCoin        =    2,
        BoostXP          =    4,
        Bundle           =    8,
        Jalbetia            =    16,
        PowerUp          =    32,
        VirtualCurrency  =    64,
        LevelExperience  =    128,
        MultipliersPerRank = 256,
        RankUpPower      =    512,
        CashConversion   = 1024,
        Settings         = 2048,
        Achievements     = 4096
    }

    private Flags serverFlag;
    /// <summary>
    /// Set when Timer runs out before the loads finished; it makes IsReady true whatever the flags
    /// hold.
    /// </summary>
    private bool isReadyByTimeOut;

    /// <summary>
    /// Seconds to wait for the loads, counted in unscaled time so a slowed or paused time scale
    /// does not stretch it.
    /// </summary>
    public float Timer = 10.0f;

    /// <summary>
    /// Initializers registered before readiness; Update calls them and then clears the list.
    /// </summary>
    private List<IInitCatalogs> initCatalogsList = new List<IInitCatalogs>();
    public bool IsReady
    {
        // Achievements*2-1 = 8191, a mask of all thirteen bits. Achievements is OR'ed in before
        // the compare, so the test holds once the other twelve loads succeeded: 4095 | 4096 =
        // 8191.
        get { return ( ( serverFlag | Flags.Achievements ) == (Flags)( (int)Flags.Achievements * 2 - 1 ) ) || this.isReadyByTimeOut; }
    }

    protected override void InitializeMasterLists()
    {
        base.InitializeMasterLists();
        
        // The reads start back to back and their callbacks may arrive in any order. Readiness
        // depends only on which bits end up set.
        ShopMasterList.ReadFromServer(OnShopLoaded);
        BoostCoinMasterList.ReadFromServer(OnBoostCoinLoaded);
        BoostXPMasterList.ReadFromServer(OnBoostXPLoaded);
        BundleMasterList.ReadFromServer(OnBundleLoaded);
        PowerUpMasterList.ReadFromServer(OnPowerUpLoaded);
        VirtualCurrencyMasterList.ReadFromServer(OnVirtualCurrencyLoaded);
        JalbetiaMasterList.ReadFromServer(OnJalbetiaLoaded);
        LevelExperienceMasterList.ReadFromServer(OnLevelExperienceLoaded);
        MultipliersPerRankMasterList.ReadFromServer(OnMultipliersLoaded);
        RankUpPowerMasterList.ReadFromServer(OnRankUpPowerLoaded);
        CashConversionMasterList.ReadFromServer(OnCashConversionLoaded);
        SettingsMasterList.ReadFromServer(OnSettingsLoaded);
        AchievementsMasterList.ReadFromServer(OnAchievementsLoaded);
    }

    public void RegisterInitCatalogsCallback(IInitCatalogs initCatalogs)
    {
        // When already ready, the initializer runs immediately and is never queued. Before
        // readiness it waits for Update to run it.
        if( this.IsReady == true )
        {
            initCatalogs.InitCatalogs();
        }
        else
        {
            this.initCatalogsList.Add(initCatalogs);
        }

    }

    #region Callbacks

    /// <summary>
    /// Every load callback follows this pattern: on success it sets its list's bit, and on failure
    /// it only logs, so the bit stays clear.
    /// </summary>
    public void OnShopLoaded(bool result, ShopMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.Shop;
        }
        else
        {
            Debug.Log("Error Loading ShopMasterList");
        }
    }

    public void OnBoostCoinLoaded(bool result, BoostCoinMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.BoostCoin;
        }
        else
        {
            Debug.Log("Error Loading BoostCoinMasterList");
        }
    }

    public void OnBoostXPLoaded(bool result, BoostXPMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.BoostXP;
        }
        else
        {
            Debug.Log("Error Loading BoostXPMasterList");
        }
    }

    public void OnBundleLoaded(bool result, BundleMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.Bundle;
        }
        else
        {
            Debug.Log("Error Loading BundleMasterList");
        }
    }

    public void OnPowerUpLoaded(bool result, PowerUpMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.PowerUp;
        }
        else
        {
            Debug.Log("Error Loading PowerUpMasterList");
        }
    }

    public void OnLevelExperienceLoaded(bool result, LevelExperienceMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.LevelExperience;
        }
        else
        {
            Debug.Log("Error Loading LevelExperienceMasterList");
        }
    }

    public void OnMultipliersLoaded(bool result, MultipliersPerRankMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.MultipliersPerRank;
        }
        else
        {
            Debug.Log("Error Loading MultipliersPerRankMasterList");
        }
    }

    public void OnRankUpPowerLoaded(bool result, RankUpPowerMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.RankUpPower;
        }
        else
        {
            Debug.Log("Error Loading RankUpPowerMasterList");
        }
    }

    public void OnVirtualCurrencyLoaded(bool result, VirtualCurrencyMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.VirtualCurrency;
        }
        else
        {
            Debug.Log("Error Loading VirtualCurrencyMasterList");
        }
    }

    public void OnJalbetiaLoaded(bool result, JalbetiaMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.Jalbetia;
        }
        else
        {
            Debug.Log("Error Loading JalbetiaMasterList");
        }
    }

    public void OnCashConversionLoaded(bool result, CashConversionMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.CashConversion;
        }
        else
        {
            Debug.Log("Error Loading CashConversionMasterList");
        }
    }

    public void OnSettingsLoaded(bool result, SettingsMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.Settings;
        }
        else
        {
            Debug.Log("Error Loading SettingsMasterList");
        }
    }

    public void OnAchievementsLoaded(bool result, AchievementsMasterList masterList)
    {
        if(result)
        {
            serverFlag |= Flags.Achievements;
        }
        else
        {
            Debug.Log("Error Loading AchievementsMasterList");
        }
    }

    #endregion

    // Update is called once per frame
    public override void Update () 
    {
        base.Update();

        // This block runs only while the countdown is positive. Once Timer reaches zero it is
        // skipped unless Timer is set again.
        if( this.Timer > 0.0f )
        {
            this.Timer -= Time.unscaledDeltaTime;
            // Flush when loading is finished and someone is waiting, or when the countdown hits
            // zero without readiness. With Timer 10 and frames of about 0.016 s, the timeout comes
            // after roughly 625 frames.
            if( ( this.IsReady == true && initCatalogsList.Count > 0 ) || ( this.Timer <= 0.0f && this.IsReady == false ) )
            {
                if(this.Timer <= 0.0f )
                {
                    // Marks readiness so later registrations run at once instead of queuing.
                    this.isReadyByTimeOut = true;
                }
                foreach( var x in initCatalogsList )
                {
                    x.InitCatalogs();
                }
                // Clearing keeps the same initializers from being called twice.
                initCatalogsList.Clear();
                // Turns the component off once the queued work is done.
                this.enabled = false;
            }
        }
    }
}
