using UnityEngine;

/// <summary>
/// Base of the character's actions: runs forward, steers between the lanes from input and falls with
/// gravity through the CharacterController. The velocity is kept in CharStateMachine.MoveDirection, so
/// a jump carries its vertical speed into the next action.
/// </summary>
public abstract class CharAction : IAction
{
    public const float RunSpeed = 10f;
    public const float Gravity = 30f;
    public const float JumpSpeed = 12f;
    public const float DoubleJumpSpeed = 10f;
    /// <summary>
    /// Sideways speed while changing lanes; a lane (3.5) takes about 0.14 s.
    /// </summary>
    public const float LaneSpeed = 25f;

    protected readonly GameObject owner;
    protected float timeIn;
    private readonly ActionCode code;
    private readonly string animTrigger;
    private CharacterController controller;
    private CharStateMachine machine;

    protected CharAction(GameObject owner, ActionCode code, string animTrigger)
    {
        this.owner = owner;
        this.code = code;
        this.animTrigger = animTrigger;
    }

    protected CharacterController cc
    {
        get
        {
            if (controller == null)
                controller = owner.GetComponent<CharacterController>();
            return controller;
        }
    }

    protected CharStateMachine sm
    {
        get
        {
            if (machine == null)
                machine = owner.GetComponent<CharStateMachine>();
            return machine;
        }
    }

    public ActionCode GetState()
    {
        return code;
    }

    public virtual void GetIn(params object[] args)
    {
        timeIn = 0f;
        if (animTrigger != null)
        {
            var anim = owner.GetComponentInChildren<Animator>();
            if (anim != null)
                anim.SetTrigger(animTrigger);
        }
    }

    public virtual void GetOut()
    {
    }

    public virtual bool CanGetIn()
    {
        return true;
    }

    /// <summary>
    /// Runs forward at the run speed; the actions that move otherwise override it.
    /// </summary>
    public virtual void Update(float dt)
    {
        timeIn += dt;
        Move(dt, RunSpeed, true);
    }

    /// <summary>
    /// Moves forward at the given speed and by the vertical speed under gravity. Steering takes the
    /// swipes to change lane and slides toward the lane's x; without it the sideways speed is kept.
    /// </summary>
    protected void Move(float dt, float forward, bool steer)
    {
        var t = owner.transform;
        var v = sm.MoveDirection;
        if (steer)
        {
            if (InputManager.SwipeLeft())
                SteerLane(-1);
            else if (InputManager.SwipeRight())
                SteerLane(1);
            float x = t.position.x;
            v.x = (Mathf.MoveTowards(x, MovementHelper.GetLaneX(t), LaneSpeed * dt) - x) / dt;
        }
        v.z = forward;
        v.y -= Gravity * dt;
        cc.Move(v * dt);
        if (cc.isGrounded && v.y < 0f)
            v.y = 0f;
        sm.MoveDirection = v;
        sm.IsGoingUp = v.y > 0f;
    }

    protected void SteerLane(int direction)
    {
        MovementHelper.ChangeLane(owner.transform, direction);
        sm.SteerDirection = direction;
    }

    /// <summary>
    /// Sets the vertical speed (down when negative), keeping the sideways and forward ones.
    /// </summary>
    protected void Launch(float upSpeed)
    {
        var v = sm.MoveDirection;
        v.y = upSpeed;
        sm.MoveDirection = v;
        sm.IsGoingUp = upSpeed > 0f;
    }

    /// <summary>
    /// Ends an action that has no event out of it: back to running.
    /// </summary>
    protected void Finish()
    {
        sm.SwitchTo(ActionCode.RUNNING);
    }

    protected bool Landed
    {
        get { return sm.IsGrounded && !sm.IsGoingUp; }
    }
}
