using UnityEngine;

/// <summary>
/// The lanes the player runs on and the lane it steers to; the walls and climbable walls around it.
/// </summary>
public static class MovementHelper
{
    public static readonly float[] Lanes = { -7f, -3.5f, 0f, 3.5f, 7f };
    public const int MiddleLane = 2;
    /// <summary>
    /// The layers of the floors and walls.
    /// </summary>
    public const int GroundMask = (1 << 8) | (1 << 9);

    private static Transform player;
    private static int lane = MiddleLane;

    /// <summary>
    /// The x of the lane the player steers to; a new player starts on the lane nearest to it.
    /// </summary>
    public static float GetLaneX(Transform t)
    {
        Follow(t);
        return Lanes[lane];
    }

    /// <summary>
    /// Steers one lane left (-1) or right (1), never past the outer lanes.
    /// </summary>
    public static void ChangeLane(Transform t, int direction)
    {
        Follow(t);
        lane = System.Math.Max(0, System.Math.Min(Lanes.Length - 1, lane + direction));
    }

    /// <summary>
    /// Back to the middle lane, where the player is placed at the start of a run.
    /// </summary>
    public static void ResetHelper()
    {
        lane = MiddleLane;
    }

    /// <summary>
    /// -1 with a wall close on the left, 1 on the right, 0 with none.
    /// </summary>
    public static int GetWallSide(Transform t)
    {
        var chest = t.position + Vector3.up;
        RaycastHit hit;
        if (Physics.Raycast(chest, -Vector3.right, out hit, 1.5f, GroundMask))
            return -1;
        if (Physics.Raycast(chest, Vector3.right, out hit, 1.5f, GroundMask))
            return 1;
        return 0;
    }

    /// <summary>
    /// Whether a wall tagged Climb stands within reach ahead at the given height above the feet.
    /// </summary>
    public static bool IsClimbWallAhead(Transform t, float height)
    {
        RaycastHit hit;
        return Physics.Raycast(t.position + Vector3.up * height, Vector3.forward, out hit, 1f, GroundMask)
            && hit.transform.tag == Tag.Climb;
    }

    private static void Follow(Transform t)
    {
        if (player == t)
            return;
        player = t;
        lane = 0;
        for (int i = 1; i < Lanes.Length; i++)
        {
            if (Mathf.Abs(Lanes[i] - t.position.x) < Mathf.Abs(Lanes[lane] - t.position.x))
                lane = i;
        }
    }
}
