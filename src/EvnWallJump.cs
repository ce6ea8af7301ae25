/// <summary>
/// In the air, a swipe toward a wall beside the character.
/// </summary>
public class EvnWallJump : CharEvent
{
    public override bool Check()
    {
        if (sm.IsGrounded)
            return false;
        int wallSide = MovementHelper.GetWallSide(sm.playerT);
        return (wallSide < 0 && InputManager.SwipeLeft()) || (wallSide > 0 && InputManager.SwipeRight());
    }
}
