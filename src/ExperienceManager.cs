using UnityEngine;

/// <summary>
/// Turns a survival run into the character's XP and level, the score and the cash.
/// </summary>
public class ExperienceManager : MonoBehaviorSingleton<ExperienceManager>
{
    public const int LevelCap = 30;

    /// <summary>
    /// The score is the distance times the multiplier of the character's range (level / 10, at least 1); the XP
    /// gained is the score times the XP boost, and rolls the level over by the levelexperience catalogue up to
    /// LevelCap (surplus at the cap is dropped, as in PurchaseBundle); the soft cash is the coins picked up times
    /// the coin boost.
    /// </summary>
    public void EndSurvival()
    {
        PlayerAccount account = MonoBehaviorSingleton<PlayerAccount>.Instance;
        BoostManager boosts = MonoBehaviorSingleton<BoostManager>.Instance;
        CharacterProgress character = account.GetActualCharacter();

        MultipliersEntry range = MasterList<MultipliersPerRankMasterList, MultipliersEntry>.Instance.GetEntryById(Mathf.Max(1, character.Level / 10).ToString());
        int score = (int)(MonoBehaviorSingleton<DistanceManager>.Instance.Distance * (range != null ? range.multiplier : 1f));

        int xp = character.XP + score * boosts.XPMultiplier;
        int level = character.Level;
        LevelExperienceEntry entry = MasterList<LevelExperienceMasterList, LevelExperienceEntry>.Instance.GetEntryById(level.ToString());
        while (entry != null && xp > entry.experience)
        {
            if (level < LevelCap)
            {
                xp -= entry.experience;
                level++;
                entry = MasterList<LevelExperienceMasterList, LevelExperienceEntry>.Instance.GetEntryById(level.ToString());
            }
            else
            {
                xp = 0;
            }
        }

        int softCash = MonoBehaviorSingleton<ScoreManager>.Instance.GetCollectedCount(PickupType.SoftCash) * boosts.CoinMultiplier;
        account.EndSurvival(xp, level, score, softCash, 0);
    }
}
