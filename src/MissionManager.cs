using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The locations and their missions, read from Resources/Missions (location 0 is the tutorial), and the mission
/// being played. CurrentMission stays after Stop, so the screens can still read the last one played.
/// </summary>
public class MissionManager : MonoBehaviorSingleton<MissionManager>
{
    public List<Location> Locations = new List<Location>();
    /// <summary>
    /// The current mission's primary objective was already done before this run.
    /// </summary>
    public bool primaryAlreadyDone;

    private Mission currentMission;
    private bool playing;

    public Mission CurrentMission
    {
        get { return currentMission; }
    }

    protected override void Initialize()
    {
        base.Initialize();
        Hashtable data = (Hashtable)MiniJSON.jsonDecode(Resources.Load<TextAsset>("Missions").text);
        foreach (Hashtable locationHT in (ArrayList)data["Locations"])
        {
            Location location = new Location();
            location.InitFromJson(locationHT);
            Locations.Add(location);
        }
    }

    public void StartMission(int loc, int mis)
    {
        currentMission = Locations[loc].Missions[mis];
        primaryAlreadyDone = MonoBehaviorSingleton<PlayerAccount>.Instance.GetMissionPrimaryObjectiveState(loc, mis);
        Reset(true);
    }

    /// <summary>
    /// The current mission plays again; resetObjectives clears what the run had reached.
    /// </summary>
    public void Reset(bool resetObjectives)
    {
        playing = currentMission != null;
        if (playing && resetObjectives)
        {
            currentMission.PrimaryObjective.completed = false;
            currentMission.SecondaryObjective.completed = false;
        }
    }

    public void Stop()
    {
        playing = false;
    }

    /// <summary>
    /// True while a mission plays and its primary objective is reached.
    /// </summary>
    public bool CheckPrimaryObjectives()
    {
        return playing && currentMission.CheckPrimaryObjective();
    }

    /// <summary>
    /// The player is inside the end chunk that the level manager placed.
    /// </summary>
    public bool IsCurrentChunkEnd()
    {
        ChunkItemRoot chunk = MonoBehaviorSingleton<LevelRandomManager>.Instance.GetChunkAt(CharHelper.GetPlayerTransform().position);
        return chunk != null && chunk.IsEnd;
    }
}
