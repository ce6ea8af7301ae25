using UnityEngine;

/// <summary>
/// Base of the events: keeps the machine whose flags they read and when its current state began.
/// </summary>
public abstract class CharEvent : IEvent
{
    /// <summary>
    /// A drop below the last ground height that counts as falling.
    /// </summary>
    public const float FallHeight = 1f;
    /// <summary>
    /// A landing from this far above ends in a roll instead of running.
    /// </summary>
    public const float RollHeight = 4f;

    protected CharStateMachine sm;
    private float stateStart;

    public void SetStateMachineRef(CharStateMachine machine)
    {
        sm = machine;
    }

    public void StateChange()
    {
        stateStart = Time.time;
    }

    public abstract bool Check();

    protected float TimeInState
    {
        get { return Time.time - stateStart; }
    }

    protected bool Landing
    {
        get { return sm.IsGrounded && !sm.IsGoingUp; }
    }
}
