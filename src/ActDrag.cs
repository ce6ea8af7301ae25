using UnityEngine;

/// <summary>
/// Slides on the small capsule; from the air it first drops straight down. The full capsule comes
/// back on the way out (or as soon as there is room above).
/// </summary>
public class ActDrag : CharAction
{
    /// <summary>
    /// How long the slide lasts (EvnDragOff).
    /// </summary>
    public const float Duration = 0.8f;

    public ActDrag(GameObject owner) : base(owner, ActionCode.DRAGGING, "slide") { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        sm.SetSmallCapsule();
        if (sm.MoveDirection.y > 0f)
            Launch(-JumpSpeed);
    }

    public override void GetOut()
    {
        sm.SetNormalCapsule();
    }
}
