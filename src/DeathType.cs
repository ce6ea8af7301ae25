/// <summary>
/// How the player died; CharStateMachine.KillPlayer picks the ragdoll's throw from it.
/// </summary>
public enum DeathType
{
    NONE,
    EXPLOSION,
    KILLING_SURFACE,
    FALL
}
