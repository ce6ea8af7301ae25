using UnityEngine;

/// <summary>
/// Animation states of the player that the floor sets.
/// </summary>
public static class CharAnimManager
{
    public static void WallRunLeft()
    {
        WallRun(true);
    }

    public static void WallRunRight()
    {
        WallRun(false);
    }

    /// <summary>
    /// Runs on the wall of one side (and not the other); the machine remembers the side.
    /// </summary>
    private static void WallRun(bool left)
    {
        var anim = CharHelper.GetAnimator();
        anim.SetBool("wallrunleft", left);
        anim.SetBool("wallrunright", !left);
        CharHelper.GetCharStateMachine().LastWallRanIsLeft = left;
    }
}
