/*
 * Declares the achievements master list, giving the generic base the name "Achievements".
 */
using UnityEngine;

public class AchievementsMasterList : MasterList<AchievementsMasterList, AchievementsEntry>
{
    public AchievementsMasterList() : base("Achievements")
    { }

}
