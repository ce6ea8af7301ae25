using UnityEngine;

/// <summary>
/// Declares the settings master list named "Settings".
/// </summary>
public class SettingsMasterList : MasterList<SettingsMasterList, SettingEntry>
{
    public SettingsMasterList()
        : base("Settings")
    {}
}
