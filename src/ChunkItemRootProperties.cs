/// <summary>
/// Editor values copied onto a ChunkItemRoot, plus gizmos for distance markers and lane lines.
/// </summary>
public class ChunkItemRootProperties : ItemRootProperties<ChunkItemRoot>
{
    public bool IsEnd;

    public float DistanceMarkers = 20f;

    public EnemyType enemyTutorialType;

    public override void SetProperties(ChunkItemRoot itemRoot)
    {
        base.SetProperties(itemRoot);
        // Only IsEnd is copied; the other fields stay here.
        itemRoot.IsEnd = IsEnd;
    }

    void OnDrawGizmos()
    {
        // Values below 1 skip the markers, so the loop never steps by zero or a negative amount.
        if (DistanceMarkers >= 1f)
        {
            for (float z = 0; z < 200f; z += DistanceMarkers)
            {
                UnityEngine.Gizmos.color = UnityEngine.Color.cyan;
                UnityEngine.Gizmos.DrawLine(new UnityEngine.Vector3(-8.75f, 1, z), new UnityEngine.Vector3(8.75f, 1, z));
            }
        }
        
        // Draws lines at x = -7, -3.5, 0, 3.5 and 7, matching the lane spacing.
        for (int x = -2; x <= 2; x++)
        {
            UnityEngine.Gizmos.color = UnityEngine.Color.magenta;
            UnityEngine.Gizmos.DrawLine(new UnityEngine.Vector3(3.5f * x, 1, 0), new UnityEngine.Vector3(3.5f * x, 1, 100f));
        }
    }
}
