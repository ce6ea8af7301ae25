/*
 * Drives a robot through a small state machine. After one second in start it waits until the
 * player is within distanceStartMoving along z, then calls the virtual Moving each frame until a
 * subclass switches to idle. OnEnable resets everything, so enabling the robot again replays the
 * sequence.
 */
using UnityEngine;

public class RobotsBehaviour : MonoBehaviour
{
    protected enum State
    {
        start,
        waiting,
        moving,
        idle
    }

    private Transform playerTransform;

    public float distanceStartMoving = 30.0f;
    public float timeMinToReachPos = 0.5f;
    public float timeMaxToReachPos = 0.5f;

    protected State currentState;
    protected float timeToReachPosition; 
    protected float acumTime;
    protected Vector3 startPosition;
    protected Vector3 endPosition;

    public float startPosY;
    public float endPosY;

    private float posTimer;

    void Awake()
    {
        // Captures the placed local position. OnEnable later replaces only the y values.
        this.startPosition = this.endPosition = this.transform.localPosition;
    }

	protected virtual void OnEnable()
    {
        this.playerTransform = CharHelper.GetPlayerTransform();

        this.startPosition.y = this.startPosY;
        this.endPosition.y = this.endPosY;
        this.transform.localPosition = this.startPosition;

        this.acumTime = 0.0f;
        this.posTimer = 0.0f;

        this.transform.localPosition = startPosition;
        this.currentState = State.start;

        // Random.Range on floats includes both ends, so with the default 0.5 and 0.5 the time is
        // always 0.5 s.
        this.timeToReachPosition = Random.Range(this.timeMinToReachPos, this.timeMaxToReachPos);
    }

    void Update()
    {
        switch( this.currentState )
        {
            case State.start:
                this.posTimer += Time.deltaTime;

                if (this.posTimer >= 1.0f)
                {
                    this.posTimer = 0.0f;
                    this.currentState = State.waiting;
                }
            break;
            case State.waiting:
                this.WaitingForPlayer();
            break;
            case State.moving:
                this.Moving();
            break;
            case State.idle:
            //Do nothing.
            break;
        }
    }

    void WaitingForPlayer()
    {
        // Only the world-space z distance counts, so a sideways offset is ignored.
        if (Mathf.Abs(this.playerTransform.position.z - this.transform.position.z) < this.distanceStartMoving)
        {
            this.currentState = State.moving;
        }
    }

    /// <summary>
    /// Empty here. Subclasses do the motion and must set idle themselves, or the robot stays in
    /// moving.
    /// </summary>
    protected virtual void Moving()

    {
    }
}
