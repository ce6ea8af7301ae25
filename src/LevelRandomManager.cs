using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the run's chunks one after another along z, ahead of the player, through ItemFactory. After
/// SetConnectorsToInstantiate (a mission starts) they are the connectors of the player's actual location, then its
/// end chunk; after SetCurrentSurvivalLocation, random survival chunks of that location. Chunks left behind are
/// recycled.
/// The run's level rises every chunksPerLevel chunks and picks the row of the layout weights.
/// Data (Resources/LevelData): "weights easy medium hard" lines, one per level from 0 (the last one holds for the
/// levels after it), and "location id connector end survivalChunks..." lines of item ids.
/// </summary>
public class LevelRandomManager : MonoBehaviorSingleton<LevelRandomManager>
{
    public int currentSurvivalLocation = 1;

    /// <summary>
    /// The run's level, which the chunk being built uses.
    /// </summary>
    public int currentLevel;

    public int chunksPerLevel = 3;

    /// <summary>
    /// Chunks are placed until they reach this far ahead of the player.
    /// </summary>
    public float distanceAhead = 120f;

    /// <summary>
    /// A chunk whose end is this far behind the player is recycled.
    /// </summary>
    public float distanceBehind = 30f;

    List<int[]> levelWeights = new List<int[]>();
    Dictionary<int, string[]> locations = new Dictionary<int, string[]>();
    List<ChunkItemRoot> chunks = new List<ChunkItemRoot>();
    int connectorsToInstantiate = 1;
    int connectorsPlaced, chunksPlaced;
    bool survival = true, endPlaced, placing;
    float nextZ;

    protected override void Initialize()
    {
        base.Initialize();
        foreach (string line in Resources.Load<TextAsset>("LevelData").text.Split('\n'))
        {
            string[] words = line.Split('#')[0].Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 1 && words[0] == "weights")
                levelWeights.Add(Array.ConvertAll(words[1..], int.Parse));
            else if (words.Length > 1 && words[0] == "location")
                locations[int.Parse(words[1])] = words[2..];
        }
    }

    public int GetWeightForDiffInCurrentLevel(int difficulty)
    {
        return levelWeights[Math.Min(currentLevel, levelWeights.Count - 1)][difficulty];
    }

    public void SetConnectorsToInstantiate(int count)
    {
        connectorsToInstantiate = count;
        survival = false;
    }

    public void SetCurrentSurvivalLocation(int id)
    {
        currentSurvivalLocation = id;
        survival = true;
    }

    /// <summary>
    /// keepChunks keeps the placed chunks and resets their monsters; otherwise they are recycled and the run starts
    /// over at the player (level 0, connectors and end chunk to come). placeChunks lays chunks ahead of the player
    /// from now on; without it none are placed until the next reset that asks for them.
    /// </summary>
    public void reset(bool keepChunks, bool placeChunks)
    {
        if (keepChunks)
        {
            foreach (ChunkItemRoot chunk in chunks)
                chunk.Reset();
        }
        else
        {
            foreach (ChunkItemRoot chunk in chunks)
                chunk.Recycle();
            chunks.Clear();
            connectorsPlaced = chunksPlaced = currentLevel = 0;
            endPlaced = false;
            nextZ = PlayerZ();
        }

        placing = placeChunks;
        if (placing)
            Place(PlayerZ());
    }

    /// <summary>
    /// The placed chunk whose bounds hold the position (height ignored), or null. Used by MissionManager.IsCurrentChunkEnd.
    /// </summary>
    public ChunkItemRoot GetChunkAt(Vector3 position)
    {
        foreach (ChunkItemRoot chunk in chunks)
            if (chunk.IsInsideBounds(position))
                return chunk;
        return null;
    }

    void Update()
    {
        if (placing && CharHelper.IsPlayerAvailable())
            Place(PlayerZ());
    }

    void Place(float playerZ)
    {
        while (chunks.Count > 0 && chunks[0].transform.position.z + chunks[0].itemBounds.max.z < playerZ - distanceBehind)
        {
            chunks[0].Recycle();
            chunks.RemoveAt(0);
        }

        string id;
        while (nextZ < playerZ + distanceAhead && (id = NextChunkId()) != null)
        {
            currentLevel = chunksPlaced++ / chunksPerLevel;
            ChunkItemRoot chunk = (ChunkItemRoot)MonoBehaviorSingleton<ItemFactory>.Instance.BuildItem(Quaternion.identity, Vector3.forward, Vector3.down, id);
            chunk.transform.position = new Vector3(0f, 0f, nextZ - chunk.itemBounds.min.z);
            nextZ += chunk.itemBounds.size.z;
            chunks.Add(chunk);
        }
    }

    /// <summary>
    /// The next chunk to place, or null when a mission's end chunk is already placed.
    /// </summary>
    string NextChunkId()
    {
        if (!survival)
        {
            string[] mission = locations[MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings.ActualLocationID];
            if (connectorsPlaced < connectorsToInstantiate)
            {
                connectorsPlaced++;
                return mission[0];
            }
            if (endPlaced)
                return null;
            endPlaced = true;
            return mission[1];
        }

        string[] ids = locations[currentSurvivalLocation];
        return ids[UnityEngine.Random.Range(2, ids.Length)];
    }

    float PlayerZ()
    {
        return CharHelper.IsPlayerAvailable() ? CharHelper.GetPlayerTransform().position.z : 0f;
    }
}
