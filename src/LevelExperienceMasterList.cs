/*
 * Declares the level experience master list named "levelexperience".
 */
using UnityEngine;

public class LevelExperienceMasterList : MasterList<LevelExperienceMasterList, LevelExperienceEntry>
{
    public LevelExperienceMasterList() : base("levelexperience")
    {}

}
