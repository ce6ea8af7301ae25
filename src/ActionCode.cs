/// <summary>
/// The character's states. Each value is the index of its action in CharStateMachine's actions array;
/// STOPPED lies past the last action: switching to it leaves the character with no action.
/// </summary>
public enum ActionCode
{
    RUNNING,
    JUMPING,
    SUPER_SPRINT,
    DRAGGING,
    DOUBLE_JUMP,
    WALL_JUMP,
    BOUNCE,
    ROLL,
    DRAMATIC_JUMP,
    CLIMB,
    CLIMB_END,
    TRIP,
    DIVE,
    DOUBLE_JUMP_SIDE,
    EXTRA_JUMP,
    RESPAWN,
    ATTACK_GENERIC,
    ATTACK_JUMP,
    ATTACK_DOUBLE_JUMP,
    ATTACK_AIR,
    ATTACK_GROUND,
    ATTACK_BOSS,
    RAGDOLL,
    STOPPED
}
