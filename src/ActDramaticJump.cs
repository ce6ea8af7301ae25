using UnityEngine;

/// <summary>
/// The fall: off a ledge or at the end of a jump, still running forward, until the ground is touched.
/// </summary>
public class ActDramaticJump : CharAction
{
    public ActDramaticJump(GameObject owner) : base(owner, ActionCode.DRAMATIC_JUMP, "fall") { }
}
