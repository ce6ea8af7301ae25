/*
 * Drives the player character as a table-driven state machine: each ActionCode value indexes one
 * IAction in actions, and evnMatrix[from, to] holds the events whose Check moves the current
 * action to the target. Awake builds the actions, fills the matrix and then flattens it into
 * events, in that order. Each Update runs the current action, then checkEvents picks at most one
 * transition, then the combo and power-up visuals follow, while LateUpdate refreshes the shared
 * public flags (speed, floor angles, grounded state) that actions and events read. SwitchTo
 * performs a full transition: it exits the old action, notifies every event, enters the new one
 * and dispatches a state-change game event. The class also tracks enemy-lane and boss-area volumes
 * through counters that set SubState, runs the combo effect and timer started by StartComboEvent,
 * and records a kill response force for the RAGDOLL action to read.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharStateMachine : MonoBehaviour
{
    /// <summary>
    /// Set by addShadow; the power-up effects take their height from it, so it must be assigned
    /// before a magnet or shield becomes active.
    /// </summary>
    public Transform blobFollowTransform;

    /// <summary>
    /// Null before the first SwitchTo and while STOPPED; Update does nothing while it is null.
    /// </summary>
    private IAction currentAction = null;
    /// <summary>
    /// Recorded from the outgoing action in SwitchTo; Restart replaces the action without touching
    /// it.
    /// </summary>
    private ActionCode prevActionState = ActionCode.RUNNING;

    /// <summary>
    /// Rows are the from-state and columns the to-state, both indexed by ActionCode value; each
    /// cell lists the events that can trigger that transition. The bound of 24 is repeated in
    /// AddActionEventRelationToAll, and registering any code of 24 or more would throw.
    /// </summary>
    private List<IEvent>[, ] evnMatrix = new List<IEvent>[24, 24];

    /// <summary>
    /// Indexed by ActionCode value, so the order in InitializeActions must match the enum; codes
    /// past the end have no action.
    /// </summary>
    private IAction[] actions;
    /// <summary>
    /// Flat copy of every matrix entry, built by initEvents; an instance registered in several
    /// cells appears once per cell.
    /// </summary>
    private IEvent[] events;

    private CharacterController cc;
    private Transform blobT;

    private PoolableParticles magnetEffect;
    private GameObject shieldEffect;

    /// <summary>
    /// One instance is reused for every dispatch, with CurrentState overwritten each time.
    /// </summary>
    private CharChangeState charChangeStateEvent = new CharChangeState();

    public bool LastWallRanIsLeft = false;

    //combo
    private PoolableParticles comboEffect = null;
	/// <summary>
	/// Created when a combo starts and kept afterwards; a null comboEffect, not the timer, marks
	/// that no combo is running.
	/// </summary>
	private CounterTimer comboTimer = null;

	public bool characterPlaced = false;
    public float Height = 2.1f;

    public enum SubState
    {
        None,
        Shooting,
        AttackingBoss
    }

    /// <summary>
    /// Set by the enemy-lane and boss-area callbacks and cleared by the resets; GenerateBall only
    /// acts while Shooting.
    /// </summary>
    private SubState subState;

    public SubState GetSubState()
    {
        return subState;
    }

    /// <summary>
    /// Set when a normal capsule is requested but blocked overhead; Update keeps calling
    /// SetNormalCapsule while it is true, and only SetSmallCapsule clears it.
    /// </summary>
    private bool tryToSetNormalCapsule = false;

    private float accumTimeInertia = 0f;
    private Vector3 prevPos;

    private Transform  playerTransform;
    /// <summary>
    /// Cached on first use, so it also works if read before Awake assigns it.
    /// </summary>
    public Transform playerT
    {
        get
        {
            if (playerTransform == null)
            {
                playerTransform = gameObject.transform;
            }
            return playerTransform;
        }
    }

    #region char flags
    /// <summary>
    /// The grounded, speed and floor values here are written in LateUpdate, so actions and events
    /// reading them during Update see what was measured at the end of the previous frame.
    /// </summary>
    public bool IsGrounded = false;
    public string groundTag;
    public float Speed = 0f;
    public float FloorNormalZ = 0f;
    public float FloorXAngle = 0f;
    public float FloorZAngle = 0f;
    public Vector3 MoveDirection = Vector3.zero;
    public float FloorYPos = 0f;
    public int ConsecutiveJumpCounter = 0;
    public int ConsecutiveWallJumpCounter = 0;
    public float SteerDirection = 0f;
    public float SteerDirectionUpDown = 0f;
    public float AccumAccel = 0f;
    /// <summary>
    /// Reference height for GetDeltaY; reset from the second consecutive grounded frame on and by
    /// ResetChar.
    /// </summary>
    public float lastYPosition = 0f;
    public FloorType floorType = FloorType.NONE;
    public bool IsGoingUp = false;
    /// <summary>
    /// Displacement over the last 0.25 s sample, not a per-second velocity.
    /// </summary>
    public Vector3 inertia = Vector3.zero;
    public float GlideTimeLeft = 0f;
    /// <summary>
    /// These per-match counters are cleared by ResetChar.
    /// </summary>
    public int SafetySpringUseCountInThisMatch = 0;
    public int ProtectiveVestUseCountInThisMatch = 0;
    public int AfterBurnerDisplayCount = 0;
    /// <summary>
    /// Latches on the first KillPlayer call so later kills are ignored until cleanKillingState.
    /// </summary>
    public bool TouchingKillingSurface = false;
    private Vector3 KillingResponseDirection = Vector3.zero;
    private float KillingResponseForce = 0;
    #endregion

    /// <summary>
    /// Counts consecutive grounded LateUpdates; lastYPosition is reset only once it passes 1.
    /// </summary>
    private int groundUpdateCounter = 0;

    /// <summary>
    /// -1 means no footstep channel is held.
    /// </summary>
    private int channel = -1;
    private int lastChannel = -1;
    private FootStepAction footStepTriggeredByAction = FootStepAction.NONE;
    private enum FootStepAction
    {
        NONE,
        RUNNING,
        SUPER_SPRINT
    }

    /// <summary>
    /// Number of enemy-lane volumes the character is inside, so leaving one of two overlapping
    /// volumes does not end Shooting.
    /// </summary>
    private int enemyLaneCounter = 0;
    /// <summary>
    /// Number of boss-area volumes the character is inside, with the same overlap handling as the
    /// lane counter.
    /// </summary>
    private int bossAreaCounter = 0;

    /// <summary>
    /// initEvents flattens the matrix, so it has to run after InitializeMatrix; doing all of this
    /// in Awake leaves actions and events ready before Start calls SwitchTo.
    /// </summary>
    private void Awake()
    {
        //initializing
        InitializeActions();
        InitializeMatrix();
        initEvents();

        // The shield object is created once here, hidden, and only toggled by updatePowerUpEffects
        // afterwards.
        var shield = Resources.Load<GameObject>("Prefabs/Characters/ShieldEffect");
        shieldEffect = Instantiate(shield) as GameObject;
        shieldEffect.SetActive(false);

        playerTransform = gameObject.transform;

        cc = GetComponent<CharacterController>();

		// Paired with the removal in OnDestroy so the dispatcher holds no handler for a destroyed
		// character.
		GameEventDispatcher.AddListener("StartComboEvent", OnEnemiesCollectedCombo);

        AccumAccel = 0.7f;
    }

    private void OnDestroy()
    {
        GameEventDispatcher.RemoveListener("StartComboEvent", OnEnemiesCollectedCombo);
    }

    /// <summary>
    /// Runs every Update and once more at the start of each combo event. It keeps the effect
    /// upright, ends an expired combo, and then advances the timer, so a call from
    /// OnEnemiesCollectedCombo adds an extra tick of Time.deltaTime in that frame.
    /// </summary>
    private void UpdateDodgeCombo()
	{
        if (comboEffect != null)
        {
            // Identity world rotation keeps the effect upright even though it is parented to the
            // moving hips.
            comboEffect.transform.rotation = Quaternion.identity;
        }

        //setup combo progress
		if (comboEffect != null && comboTimer != null && comboTimer.Finished)
        {
            // Nulling comboEffect is what stops this branch from repeating, since the finished
            // timer stays set and keeps being updated.
            comboEffect.ForceStop();
            comboEffect = null;

            //finish combo effect
            var finishComboEffectGo = EffectsFactory.Instance.GetEffect("ComboFinish");
            finishComboEffectGo.transform.localPosition = transform.position;

            ComboManager.Instance.Restart();
            AudioManager.Instance.StopMusic("Combo");

            if (Camera.main != null)
            {
                var camScript = Camera.main.GetComponent<PlayerCamera>();
                if (camScript != null)
                {
                    camScript.SetShake(false);
                }
            }
        }

        // update combo button progress
		if (comboTimer != null)
        {
			comboTimer.Update(Time.deltaTime);
        }
    }

    /// <summary>
    /// Cancels a combo at once: unlike the timed finish in UpdateDodgeCombo it rewinds the timer
    /// and spawns no ComboFinish effect, but it still restarts ComboManager, stops the music and
    /// the camera shake.
    /// </summary>
    public void ResetComboEffect()
    {
        if (comboTimer != null)
        {
            comboTimer.Reset();
        }

        if (comboEffect != null)
        {
            comboEffect.ForceStop();
            comboEffect = null;

            ComboManager.Instance.Restart();
            AudioManager.Instance.StopMusic("Combo");

            if (Camera.main != null)
            {
                var camScript = Camera.main.GetComponent<PlayerCamera>();
                if (camScript != null)
                {
                    camScript.SetShake(false);
                }
            }
        }
    }

	/// <summary>
	/// Handler for StartComboEvent. A first event starts a 5 s combo with music, effect and camera
	/// shake; an event during a running combo only resets the timer to 5 s, so each new event
	/// extends it. UpdateDodgeCombo runs first so an expired combo is closed before deciding which
	/// case applies.
	/// </summary>
	void OnEnemiesCollectedCombo(object sender, GameEvent evt)
	{
        UpdateDodgeCombo();
        if (comboEffect == null)
        {
            AudioManager.Instance.PlayMusic("Combo", false, true);
            comboTimer = new CounterTimer(5.0f);
            comboEffect = EffectsFactory.Instance.GetEffect("ComboFeedback");
            if (comboEffect == null)
        	{
                Debug.LogWarning("combo effect couldnt instantiate");
                AudioManager.Instance.StopMusic("Combo");
                return;
        	}
			// Parented to the root first so it still follows the character when the hips bone
			// cannot be found.
			comboEffect.transform.SetParent(transform, false);
			comboEffect.transform.localPosition = Vector3.zero;

			if (Camera.main != null)
            {
                var camScript = Camera.main.GetComponent<PlayerCamera>();
                if (camScript != null)
                {
                    camScript.SetShake(true);
                }
            }
                
            //setting combo visual parent to player's hips
            Character playerChar = CharHelper.GetPlayerCharacter();
            if (playerChar != null)
            {
                // Find takes a path relative to the model; if the bone is missing the effect stays
                // on the root transform.
                var hips = playerChar.model.transform.Find("Character1_Reference/Character1_Hips");
                if (hips != null)
                {
                    comboEffect.transform.SetParent(hips, false);
                    comboEffect.transform.localPosition = Vector3.zero;
                }
            }
        }
        
        else
        {
            comboTimer.ResetToLength(5.0f);
        }        
	}

    /// <summary>
    /// When a GameLogic singleton exists the character waits in STOPPED, with no action, until
    /// Restart; without one it runs straight away.
    /// </summary>
    private void Start()
    {
        Application.targetFrameRate = 60;

        var anim = CharHelper.GetAnimator();
        anim.SetTrigger("reset");
        
        if (MonoBehaviorSingleton<GameLogic>.IsAvailable())
			SwitchTo(ActionCode.STOPPED);
		else
			SwitchTo(ActionCode.RUNNING);
		
    }

    public void ChangedAvatar()
    {

    }

    /// <summary>
    /// Enters RUNNING directly: the previous action's GetOut, the events' StateChange and the
    /// state-change dispatch that SwitchTo performs are all skipped, and prevActionState is left as
    /// it was.
    /// </summary>
    public void Restart()
    {
        ResetEnemyLanes();
        ResetBossArea();
        subState = SubState.None;
        currentAction = actions[(int)ActionCode.RUNNING];
        currentAction.GetIn();
    }

    public void Stop()
    {
        SwitchTo(ActionCode.STOPPED);
    }

    /// <summary>
    /// Per frame: sample inertia, advance the current action, then test transitions, so events see
    /// this frame's action update; combo and power-up visuals follow. Nothing runs while paused or
    /// while no action is set.
    /// </summary>
    private void Update()
    {

        if (Time.timeScale == 0.0f)
            return;

        if (tryToSetNormalCapsule)
            SetNormalCapsule();

        if (currentAction != null)
        {
            updateInertia();
            currentAction.Update(Time.deltaTime);
            checkEvents();
            UpdateDodgeCombo();
            updatePowerUpEffects();
        }

    }

    /// <summary>
    /// Both capsules keep their bottom 0.05 above the pivot: normal center 1.1 minus half of 2.1 is
    /// 0.05, and small center 0.4 minus half of 0.7 is 0.05, so switching size never moves the
    /// feet.
    /// </summary>
    public void SetNormalCapsule()
    {
        if (CanSetNormalCapsule())
        {
            cc.height = 2.1f;
            cc.center = new Vector3(0, 1.1f, 0);
        }
        else
            tryToSetNormalCapsule = true;
    }

    public void SetSmallCapsule()
    {
        // Cancels any pending normal-capsule retry, since the small shape is now wanted.
        tryToSetNormalCapsule = false;
        cc.height = 0.7f;
        cc.center = new Vector3(0, 0.4f, 0);
    }

    /// <summary>
    /// Casts 2.1 units up from the pivot, the full normal height, against layer mask 1 &lt;&lt; 10
    /// only; any hit means the tall capsule would overlap it.
    /// </summary>
    bool CanSetNormalCapsule()
    {
        RaycastHit objectHit;
        if (Physics.Raycast(new Vector3(playerT.position.x, playerT.position.y, playerT.position.z), Vector3.up, out objectHit, 2.1f, 1 << 10))
            return false;
        else
            return true;
    }

    /// <summary>
    /// The magnet effect is taken from the factory when the power-up turns on and released with
    /// ForceStop when it ends, so each activation gets a fresh instance; the shield object from
    /// Awake is only toggled. Both are placed 0.5 units toward world -z from the character, at the
    /// shadow-follow height plus 0.4.
    /// </summary>
    void updatePowerUpEffects()
    {
        if (MonoBehaviorSingleton<PowerUpManager>.IsAvailable())
        {
            if (MonoBehaviorSingleton<PowerUpManager>.Instance.IsPowerUpActivated(PowerUpTypes.PowerUpMagnet))
            {
                if (magnetEffect == null)
                {
                    magnetEffect = EffectsFactory.Instance.GetEffect("MagnetEffect");
				}
				if (magnetEffect != null)
				{
					var pos = transform.position - Vector3.forward * 0.5f;
					pos.y = blobFollowTransform.position.y + 0.4f;
					magnetEffect.transform.position = pos;
				}
            }
            else
            {
                if (magnetEffect != null)
                {
                    magnetEffect.ForceStop();
                    magnetEffect = null;
                }
            }

            if (MonoBehaviorSingleton<PowerUpManager>.Instance.IsPowerUpActivated(PowerUpTypes.PowerUpShield))
            {
                if (shieldEffect != null)
                {
                    if (!shieldEffect.activeSelf)
                    {
                        shieldEffect.SetActive(true);
                    }

                    var pos = transform.position - Vector3.forward * 0.5f;
                    pos.y = blobFollowTransform.position.y + 0.4f;
                    shieldEffect.transform.position = pos;
                }
            }
            else
            {
                if (shieldEffect != null && shieldEffect.activeSelf)
                {
                    shieldEffect.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Flags are refreshed after every Update, so they describe where the CharacterController ended
    /// this frame.
    /// </summary>
    private void LateUpdate()
    {
        updateFlags();
    }

    #region Public Methods
    /// <summary>
    /// Full respawn: clears sub-state, volume counters, combo and kill state, optionally resets the
    /// movement helper, takes the current height as the new fall reference, clears the per-match
    /// counters and input, then switches to RESPAWN before forcing the run state.
    /// </summary>
    public void ResetChar(bool resetPos = true)
    {
        subState = SubState.None;
        ResetEnemyLanes();
        ResetBossArea();
        ResetComboEffect();
        //Reactivate if has been deactivated
        gameObject.SetActive(true);

        CharHelper.ResetAnimationFlags();
        CharHelper.GetCharStateMachine().cleanKillingState();
        if (resetPos)
        {
            MovementHelper.ResetHelper();
        }
        
        ResetLastYPos();
        SafetySpringUseCountInThisMatch = 0;
        ProtectiveVestUseCountInThisMatch = 0;
        AfterBurnerDisplayCount = 0;

        InputManager.Reset();
        SwitchTo(ActionCode.RESPAWN);
        CharHelper.ForceStateRun();
    }

    /// <summary>
    /// Full transition: the old action's GetOut runs and its state is kept as prevActionState, then
    /// the new action becomes current before every event gets StateChange, and only then does GetIn
    /// receive the arguments. Events shared across matrix cells get StateChange once per cell.
    /// </summary>
    public void SwitchTo(ActionCode toState, params object[] list)
    {
        // Before Awake has built the actions there is nothing to switch.
        if (actions == null)
            return;

        // STOPPED has no action: switching to it leaves no current action, so nothing moves until
        // Restart.
        IAction nextAction = (int)toState < actions.Length ? actions[(int)toState] : null;

        //it means its the first state, or the one after STOPPED
        if (currentAction != null)
        {
            currentAction.GetOut();
            prevActionState = currentAction.GetState();
        }
            

        currentAction = nextAction;
        foreach (var item in events)
        {
            item.StateChange();
        }

        if (currentAction != null)
            currentAction.GetIn(list);

        //General Game Event
        charChangeStateEvent.CurrentState = currentAction;
        // Listeners receive the shared instance, so its CurrentState is only valid until the next
        // switch.
        GameEventDispatcher.Dispatch(this, charChangeStateEvent);
    }

    /// <summary>
    /// Passing null to a params parameter binds it as the array itself, so GetIn receives a null
    /// list here rather than an empty one.
    /// </summary>
    public void SwitchTo(ActionCode toState)
    {
        SwitchTo(toState, null);
    }

    /// <summary>
    /// Defers to the target action's CanGetIn; codes beyond the actions array are never reachable
    /// through events.
    /// </summary>
    public bool CanSwitchTo(ActionCode toState)
    {
        if ((int)toState < actions.Length)
            return actions[(int)toState].CanGetIn();
        else
            return false;
    }

    public ActionCode GetCurrentState()
    {
        if (currentAction != null)
            return currentAction.GetState();
        // With no action set, before the first switch or after STOPPED, this reports STOPPED.
        return ActionCode.STOPPED;
    }

    public IAction GetCurrentAction()
    {
        return currentAction;
    }

    public ActionCode GetPrevActionState()
    {
        return prevActionState;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Speed is the controller's velocity magnitude in units per second, whatever the direction.
    /// </summary>
    void updateFlags()
    {
        if (cc != null)
            Speed = cc.velocity.magnitude;
        else
            Debug.LogError("Cannot find the CharacterController attached to Jack");

        updateFloorNormal();
    }

    /// <summary>
    /// Two passes over the matrix: the first counts non-null entries and hands each one this state
    /// machine, the second copies them into an array of exactly that size. A shared instance, such
    /// as those added by AddActionEventRelationToAll, is counted and given the reference once per
    /// cell.
    /// </summary>
    private void initEvents()
    {
        int count = 0;
        for (int i = 0; i < evnMatrix.GetLength(0); i++)
        {
            for (int j = 0; j < evnMatrix.GetLength(1); j++)
            {
                if (evnMatrix[i, j]!=null)
                {
                    for (int k = 0; k < evnMatrix[i, j].Count; k++)
                    {
                        if (evnMatrix[i, j][k] != null)
                        {
                            count++;
                            evnMatrix[i, j][k].SetStateMachineRef(this);
                        }
                    }
                }
            }
        }

        events = new IEvent[count];

        count = 0;
        for (int i = 0; i < evnMatrix.GetLength(0); i++)
        {
            for (int j = 0; j < evnMatrix.GetLength(1); j++)
            {
                if (evnMatrix[i, j] != null)
                {
                    for (int k = 0; k < evnMatrix[i, j].Count; k++)
                    {
                        if (evnMatrix[i, j][k] != null)
                        {
                            events[count] = evnMatrix[i, j][k];
                            count++;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scans only the current state's row, columns in ascending ActionCode value and each cell in
    /// registration order, and takes the first event whose Check passes and whose target accepts
    /// entry; at most one switch happens per frame. Example: from JUMPING, if both EvnTouchGround
    /// (to RUNNING) and EvnTouchGroundToRoll (to ROLL) pass, RUNNING wins as long as its value is
    /// lower than ROLL's.
    /// </summary>
    private void checkEvents()
    {
        bool isSwitchedTo = false;

        int curState = (int)currentAction.GetState();
        // States outside the matrix have no events.
        if (curState >= evnMatrix.GetLength(0))
            return;

        for (int j = 0; j < evnMatrix.GetLength(1); j++)
        {
            if (evnMatrix[curState, j] != null)
            {
                for (int k = 0; k < evnMatrix[curState, j].Count; k++)
                {
                    // An event that passes while the target refuses entry does not end the scan;
                    // later events and columns are still tried.
                    if (evnMatrix[curState, j][k].Check() && CanSwitchTo((ActionCode)j))
                    {
                        SwitchTo((ActionCode)j);
                        isSwitchedTo = true;
                        break;
                    }
                }

                if (isSwitchedTo)
                    break;
            }
        }
    }

    /// <summary>
    /// No-op until addShadow has created the blob.
    /// </summary>
    public void EnableBlob()
    {
        if (blobT != null)
            blobT.gameObject.SetActive(true);
    }

    /// <summary>
    /// No-op until addShadow has created the blob.
    /// </summary>
    public void DisableBlob()
    {
        if (blobT != null)
            blobT.gameObject.SetActive(false);
    }

    public void ResetLastYPos()
    {
        lastYPosition = playerT.position.y;
    }

    /// <summary>
    /// Samples displacement every 0.25 s instead of every frame. Example: moving at 12 units per
    /// second gives an inertia of about 3 units along the motion. prevPos starts at zero, so the
    /// first sample is measured from the world origin.
    /// </summary>
    private void updateInertia()
    {
        accumTimeInertia += Time.deltaTime;
        if (accumTimeInertia >= 0.25f)
        {
            inertia = transform.position - prevPos;
            prevPos = transform.position;
            accumTimeInertia = 0;
        }
    }
    #endregion

    public bool IsCharacterPlaced()
    {
        return characterPlaced;
    }

    /// <summary>
    /// Instantiates the blob prefab, copies the prefab's local transform values, then parents it
    /// with worldPositionStays false so those values apply relative to the character; the Blob
    /// component follows tf, which also sets the power-up effects' height.
    /// </summary>
    public void addShadow(Transform tf)
    {
        blobFollowTransform = tf;

        var asset = Resources.Load("Prefabs/Characters/Blob", typeof(GameObject)) as GameObject;
        var go = Instantiate(asset) as GameObject;
        go.name = "Blob";
        go.transform.localPosition = asset.transform.localPosition;
        go.transform.localRotation = asset.transform.localRotation;
        go.transform.localScale = asset.transform.localScale;
        go.transform.SetParent(transform, false);
        blobT = go.transform;

        go.GetComponent<Blob>().SetTransformBase(blobFollowTransform);
    }

    //raycasting
    void updateFloorNormal()
    {
        // Only the ground layers count as floor for the slope and grounded checks.
        RaycastHit objectHit;
        // Casts straight down from fixed world x positions -3.5 and then 3.5, two units above the
        // character at its z; the second cast runs only when the first misses, and whichever hit
        // succeeds feeds every value below.
        if (Physics.Raycast(new Vector3(-3.5f, playerT.position.y + 2, playerT.position.z), -Vector3.up, out objectHit, Mathf.Infinity, MovementHelper.GroundMask)
            || Physics.Raycast(new Vector3(3.5f, playerT.position.y + 2, playerT.position.z), -Vector3.up, out objectHit, Mathf.Infinity, MovementHelper.GroundMask))
        {
            FloorNormalZ = objectHit.normal.z;
            // Slope angles from the hit normal: a normal.z of 0.5 gives atan(0.5), about 26.6
            // degrees; a flat floor gives 0 for both.
            FloorXAngle = Mathf.Atan(FloorNormalZ) * Mathf.Rad2Deg;
            FloorYPos = objectHit.point.y;
            FloorZAngle = Mathf.Atan(objectHit.normal.x) * Mathf.Rad2Deg;

            // Within 0.7 units of the floor counts as grounded even if the controller disagrees;
            // farther away the CharacterController's own flag decides. Example: the character at y
            // 1.0 over a hit at 0.5 is grounded.
            float yDifference = Mathf.Abs(playerT.position.y - objectHit.point.y);
            bool grounded = yDifference < 0.7f;
            if (yDifference >= 0.7f)
                grounded = cc.isGrounded;

            if (grounded)
            {
                playSoundSteps();
                groundUpdateCounter++;

                groundTag = objectHit.transform.tag;

                // Requiring two consecutive grounded frames keeps a one-frame touch from resetting
                // the fall reference that GetDeltaY measures against.
                if (groundUpdateCounter > 1)
                {
                    ResetLastYPos();
                }
            }
            else
            {
                stopSoundSteps();
                groundUpdateCounter = 0;
            }
                

            IsGrounded = grounded;

            // More than 20 degrees sideways, a normal.x above about 0.36 in size, counts as a
            // wall; the side comes from the character's x, and an animation already running on the
            // other side is not replaced.
            if (Mathf.Abs(FloorZAngle) > 20f)
            {
                if (playerT.position.x > 0)
                {
                    if (!CharHelper.GetAnimator().GetBool("wallrunleft"))
                    {
                        CharAnimManager.WallRunRight();
                    }
				}
                else
                {
                    if (!CharHelper.GetAnimator().GetBool("wallrunright"))
                    {
                        CharAnimManager.WallRunLeft();
                    }
				}
            }
            else
            {
                var anim = CharHelper.GetAnimator();
                anim.SetBool("wallrunleft", false);
                anim.SetBool("wallrunright", false);
            }

            var animator = CharHelper.GetAnimator();
            animator.SetBool("grounded", IsGrounded);

            if (!IsGrounded)
                stopSoundSteps();

            setFloorType(objectHit.transform);
        }
        else
        {
            var animator = CharHelper.GetAnimator();
            animator.SetBool("grounded", false);
            stopSoundSteps();
            IsGrounded = false;
            floorType = FloorType.NONE;
        }

        var cctransform = cc.transform;
        // Casts down from y 50 at the character's x and z against layer mask 1 << 8, keeps the
        // lowest hit and lifts the controller up to it if it has sunk below; surfaces above y 50
        // are not considered.
        var hitsArray = Physics.RaycastAll(new Vector3(cctransform.position.x, 50, cctransform.position.z), -Vector3.up, Mathf.Infinity, 1 << 8);
        if (hitsArray != null && hitsArray.Length > 0)
        {
            var minHitPos = hitsArray[0].point;
            for (int i = 1; i < hitsArray.Length; ++i)
            {
                if (hitsArray[i].point.y < minHitPos.y)
                    minHitPos = hitsArray[i].point; 
            }

            if (cc.transform.position.y < minHitPos.y)
                cc.transform.position = new Vector3(cc.transform.position.x, minHitPos.y, cc.transform.position.z);
        }
    }

    /// <summary>
    /// Grounded on a platform-tagged object leaves floorType as it was; grounded on anything else
    /// sets FLOOR; airborne sets NONE.
    /// </summary>
    void setFloorType(Transform hitT)
    {
        if (IsGrounded)
        {
            if (Tag.IsPlatform(hitT.tag))
            {
                //we dont consider the platforms as normal grounds
            }
            else
            {
                floorType = FloorType.FLOOR;
            }
        }
        else
        {
            floorType = FloorType.NONE;
        }
            
    }

    /// <summary>
    /// Records whether RUNNING or SUPER_SPRINT owns the footsteps; any other action releases them
    /// when a channel is held.
    /// </summary>
    void playSoundSteps()
    {
        if (Time.timeScale == 0f)
        {
            stopSoundSteps();
            return;
        }

        if (currentAction == null)
            return;

        if (currentAction.GetState() == ActionCode.RUNNING)
        {
            if (footStepTriggeredByAction != FootStepAction.RUNNING)
            {
                footStepTriggeredByAction = FootStepAction.RUNNING;
            }

            lastChannel = channel;
        }
        else if (currentAction.GetState() == ActionCode.SUPER_SPRINT)
        {
            if (footStepTriggeredByAction != FootStepAction.SUPER_SPRINT)
            {
                footStepTriggeredByAction = FootStepAction.SUPER_SPRINT;
            }

            lastChannel = channel;
        }
        else
        {
            if (channel != -1)
                stopSoundSteps();
        }
    }

    void stopSoundSteps()
    {
        if (channel != -1)
        {
            channel = -1;
        }
        footStepTriggeredByAction = FootStepAction.NONE;
    }

    public Vector3 GetVelocity()
    {
        return cc.velocity;
    }

    /// <summary>
    /// Positive when the character is below the reference: lastYPosition 10 and current y 4 give 6.
    /// </summary>
    public float GetDeltaY()
    {
        return lastYPosition - playerT.position.y;
    }

    /// <summary>
    /// Case-insensitive: any ground tag other than Bouncer counts as hard, and a null tag compares
    /// unequal, so it counts as hard too.
    /// </summary>
    public bool HittedAgainstHardSurface()
    {
        return string.Compare(groundTag, "Bouncer", true) != 0;
    }

    /// <summary>
    /// Only the first call takes effect until cleanKillingState. The die trigger fires for every
    /// death type, but only the listed types switch to RAGDOLL; any other type just latches
    /// TouchingKillingSurface. The force is stored after SwitchTo returns and
    /// getKillingVectorResponse returns it only once the latch is set at the end.
    /// </summary>
    public void KillPlayer(Vector3 killingForceDirection, float killingForceMagnitude, DeathType deathType)
    {
        if (!TouchingKillingSurface)
        {
            CharHelper.GetAnimator().SetTrigger("die");

            switch (deathType)
            {
                case DeathType.NONE:
                case DeathType.EXPLOSION:
                case DeathType.KILLING_SURFACE:
                    SwitchTo(ActionCode.RAGDOLL);
                    KillingResponseDirection = killingForceDirection;
                    KillingResponseForce = killingForceMagnitude;
                    break;

                case DeathType.FALL:
                    SwitchTo(ActionCode.RAGDOLL);
                    // A fall ignores the given force and pushes up and back: (0, 1, -1) times
                    // 10000, a vector of length about 14142.
                    KillingResponseDirection = Vector3.up + Vector3.back;
                    KillingResponseForce = 10000;
                    break;

                default:
                    break;
            }

            TouchingKillingSurface = true;
        }
    }

    /// <summary>
    /// Zero unless a kill is latched; for a FALL it returns (0, 10000, -10000).
    /// </summary>
    public Vector3 getKillingVectorResponse()
    {
        if (TouchingKillingSurface)
        {
            return KillingResponseDirection * KillingResponseForce;
        }
        return Vector3.zero;
    }

    public void cleanKillingState()
    {
        TouchingKillingSurface = false;
        KillingResponseDirection = Vector3.zero;
        KillingResponseForce = 0;
    }

    /// <summary>
    /// Unlike IsGrounded, this is only the CharacterController's own flag, without the 0.7 unit
    /// floor tolerance.
    /// </summary>
    public bool IsTouchingGround()
    {
        return cc.isGrounded;
    }

    public void GenerateBall()
    {
        if (subState == SubState.Shooting)
            CharHelper.GetEffects().EnableBallSolidify();
    }

    private void ResetEnemyLanes()
    {
        enemyLaneCounter = 0;
    }

    /// <summary>
    /// Also clears the sub-state, so a respawn inside a boss area does not keep AttackingBoss.
    /// </summary>
    private void ResetBossArea()
    {
        bossAreaCounter = 0;
        subState = SubState.None;
    }

    public bool AlreadyInsideBossArea()
    {
        return bossAreaCounter > 0;
    }

    /// <summary>
    /// Sets AttackingBoss whatever the current sub-state; inside two overlapping areas the counter
    /// is 2, and leaving one keeps AttackingBoss.
    /// </summary>
    public void OnEnterBossArea()
    {
        bossAreaCounter++;
        subState = SubState.AttackingBoss;
    }

    public void OnExitBossArea()
    {
        // Clamped at zero like the lane counter, since a respawn resets it while inside.
        bossAreaCounter = Mathf.Max(0, bossAreaCounter - 1);
        if (bossAreaCounter <= 0 && subState == SubState.AttackingBoss)
        {
            subState = SubState.None;
        }
    }

    /// <summary>
    /// Starts Shooting only from None, so entering a lane while AttackingBoss keeps the boss
    /// sub-state and spawns no ball.
    /// </summary>
    public void OnEnterEnemyLane()
    {
        enemyLaneCounter++;
        if (subState == SubState.None)
        {
            subState = SubState.Shooting;
            GenerateBall();
        }
    }

    /// <summary>
    /// Clamps the counter at zero; reaching zero sets the sub-state to None whatever it was,
    /// including AttackingBoss, and disables the ball effect.
    /// </summary>
    public void OnExitEnemyLane()
    {
        enemyLaneCounter--;
        if (enemyLaneCounter <= 0)
        {
            enemyLaneCounter = 0;
            subState = SubState.None;
            CharHelper.GetEffects().DisableBallSolidify();
        }
    }

    /// <summary>
    /// Registration order only matters within one cell; across targets checkEvents decides by
    /// ActionCode value. Each call creates its own event object, except the two
    /// AddActionEventRelationToAll calls at the end, which share one instance across every row they
    /// fill.
    /// </summary>
    private void InitializeMatrix()
    {
        //simple ones, they can only switch straight to a state and nothing more
        AddActionEventRelation(ActionCode.RUNNING, ActionCode.JUMPING, new EvnJump());
        AddActionEventRelation(ActionCode.RUNNING, ActionCode.SUPER_SPRINT, new EvnSuperSprint());
        AddActionEventRelation(ActionCode.RUNNING, ActionCode.DRAGGING, new EvnDrag());
        AddActionEventRelation(ActionCode.RUNNING, ActionCode.BOUNCE, new EvnBounce());
        AddActionEventRelation(ActionCode.RUNNING, ActionCode.DRAMATIC_JUMP, new EvnFallDown());
        AddActionEventRelation(ActionCode.RUNNING, ActionCode.CLIMB, new EvnClimb());
        AddActionEventRelation(ActionCode.RUNNING, ActionCode.ATTACK_GENERIC, new EvnAttackGeneric());

        //attack stuff
        AddActionEventRelation(ActionCode.ATTACK_GENERIC, ActionCode.RUNNING, new EvnWaitForTimer(0.5f));
        AddActionEventRelation(ActionCode.ATTACK_GENERIC, ActionCode.BOUNCE, new EvnBounce());
        AddActionEventRelation(ActionCode.ATTACK_GENERIC, ActionCode.JUMPING, new EvnJump());
        AddActionEventRelation(ActionCode.ATTACK_GENERIC, ActionCode.DRAGGING, new EvnDrag());

        AddActionEventRelation(ActionCode.ATTACK_JUMP, ActionCode.RUNNING, new EvnWaitForTimer(0.45f));
        AddActionEventRelation(ActionCode.ATTACK_JUMP, ActionCode.DOUBLE_JUMP, new EvnDJump());
        AddActionEventRelation(ActionCode.ATTACK_JUMP, ActionCode.BOUNCE, new EvnBounce());

        AddActionEventRelation(ActionCode.ATTACK_DOUBLE_JUMP, ActionCode.RUNNING, new EvnWaitForTimer(0.45f));
        AddActionEventRelation(ActionCode.ATTACK_DOUBLE_JUMP, ActionCode.BOUNCE, new EvnBounce());

        AddActionEventRelation(ActionCode.ATTACK_BOSS, ActionCode.RUNNING, new EvnWinAttackBoss());

        //the ones which have transitions between states also
        // JUMPING Transitions
        AddActionEventRelation(ActionCode.JUMPING, ActionCode.RUNNING, new EvnTouchGround());
        AddActionEventRelation(ActionCode.JUMPING, ActionCode.DRAGGING, new EvnDrag());
        AddActionEventRelation(ActionCode.JUMPING, ActionCode.DOUBLE_JUMP, new EvnDJump());
        AddActionEventRelation(ActionCode.JUMPING, ActionCode.WALL_JUMP, new EvnWallJump());
        AddActionEventRelation(ActionCode.JUMPING, ActionCode.BOUNCE, new EvnBounce());
        AddActionEventRelation(ActionCode.JUMPING, ActionCode.ROLL, new EvnTouchGroundToRoll());
        AddActionEventRelation(ActionCode.JUMPING, ActionCode.CLIMB, new EvnClimb());
        AddActionEventRelation(ActionCode.JUMPING, ActionCode.DIVE, new EvnDive());
        AddActionEventRelation(ActionCode.JUMPING, ActionCode.ATTACK_JUMP, new EvnAttackGeneric());

        // SUPER_SPRINT Transitions
        AddActionEventRelation(ActionCode.SUPER_SPRINT, ActionCode.JUMPING, new EvnJump());
        AddActionEventRelation(ActionCode.SUPER_SPRINT, ActionCode.DRAGGING, new EvnDrag());
        AddActionEventRelation(ActionCode.SUPER_SPRINT, ActionCode.DRAMATIC_JUMP, new EvnDramaticJump());
        AddActionEventRelation(ActionCode.SUPER_SPRINT, ActionCode.CLIMB, new EvnClimb());

        // DRAGGING Transitions
        AddActionEventRelation(ActionCode.DRAGGING, ActionCode.RUNNING, new EvnDragOff());
        AddActionEventRelation(ActionCode.DRAGGING, ActionCode.DRAMATIC_JUMP, new EvnNotTouchGround());
        AddActionEventRelation(ActionCode.DRAGGING, ActionCode.CLIMB, new EvnClimb());
        AddActionEventRelation(ActionCode.DRAGGING, ActionCode.BOUNCE, new EvnBounce());
        AddActionEventRelation(ActionCode.DRAGGING, ActionCode.JUMPING, new EvnJump());
        AddActionEventRelation(ActionCode.DRAGGING, ActionCode.ATTACK_GENERIC, new EvnAttackGeneric());

        // DOUBLE_JUMP Transitions
        AddActionEventRelation(ActionCode.DOUBLE_JUMP, ActionCode.RUNNING, new EvnTouchGroundFromDJ());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP, ActionCode.WALL_JUMP, new EvnWallJump());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP, ActionCode.BOUNCE, new EvnBounce());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP, ActionCode.ROLL, new EvnTouchGroundToRoll());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP, ActionCode.CLIMB, new EvnClimb());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP, ActionCode.DIVE, new EvnDive());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP, ActionCode.ATTACK_DOUBLE_JUMP, new EvnAttackGeneric());

        // WALL_JUMP Transitions
        AddActionEventRelation(ActionCode.WALL_JUMP, ActionCode.RUNNING, new EvnTouchGround());
        AddActionEventRelation(ActionCode.WALL_JUMP, ActionCode.BOUNCE, new EvnBounce());
        AddActionEventRelation(ActionCode.WALL_JUMP, ActionCode.DRAMATIC_JUMP, new EvnDramaticJump());
        AddActionEventRelation(ActionCode.WALL_JUMP, ActionCode.CLIMB, new EvnClimb());
        AddActionEventRelation(ActionCode.WALL_JUMP, ActionCode.DIVE, new EvnDive());
        AddActionEventRelation(ActionCode.WALL_JUMP, ActionCode.DOUBLE_JUMP, new EvnSideJump());

        // ROLL Transitions
        AddActionEventRelation(ActionCode.ROLL, ActionCode.CLIMB, new EvnClimb());

        // DRAMATIC_JUMP Transitions
        AddActionEventRelation(ActionCode.DRAMATIC_JUMP, ActionCode.RUNNING, new EvnTouchGround());
        AddActionEventRelation(ActionCode.DRAMATIC_JUMP, ActionCode.WALL_JUMP, new EvnWallJump());
        AddActionEventRelation(ActionCode.DRAMATIC_JUMP, ActionCode.ROLL, new EvnTouchGroundToRoll());
        AddActionEventRelation(ActionCode.DRAMATIC_JUMP, ActionCode.CLIMB, new EvnClimb());
        AddActionEventRelation(ActionCode.DRAMATIC_JUMP, ActionCode.DIVE, new EvnDive());

        //CLIMB
        AddActionEventRelation(ActionCode.CLIMB, ActionCode.CLIMB_END, new EvnClimbOff());

        //DIVE
        AddActionEventRelation(ActionCode.DIVE, ActionCode.BOUNCE, new EvnBounce());
        AddActionEventRelation(ActionCode.DIVE, ActionCode.ROLL, new EvnWaitForTimer(0.7f));
        AddActionEventRelation(ActionCode.DIVE, ActionCode.CLIMB, new EvnClimb());

        //DOUBLE_JUMP_SIDE
        AddActionEventRelation(ActionCode.DOUBLE_JUMP_SIDE, ActionCode.RUNNING, new EvnTouchGround());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP_SIDE, ActionCode.DOUBLE_JUMP, new EvnDJump());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP_SIDE, ActionCode.WALL_JUMP, new EvnWallJump());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP_SIDE, ActionCode.BOUNCE, new EvnBounce());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP_SIDE, ActionCode.DRAMATIC_JUMP, new EvnDramaticJump());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP_SIDE, ActionCode.CLIMB, new EvnClimb());
        AddActionEventRelation(ActionCode.DOUBLE_JUMP_SIDE, ActionCode.DIVE, new EvnDive());

        //EXTRA_JUMP
        AddActionEventRelation(ActionCode.EXTRA_JUMP, ActionCode.RUNNING, new EvnTouchGround());
        AddActionEventRelation(ActionCode.EXTRA_JUMP, ActionCode.WALL_JUMP, new EvnWallJump());
        AddActionEventRelation(ActionCode.EXTRA_JUMP, ActionCode.BOUNCE, new EvnBounce());
        AddActionEventRelation(ActionCode.EXTRA_JUMP, ActionCode.DRAMATIC_JUMP, new EvnDramaticJump());
        AddActionEventRelation(ActionCode.EXTRA_JUMP, ActionCode.CLIMB, new EvnClimb());
        AddActionEventRelation(ActionCode.EXTRA_JUMP, ActionCode.DIVE, new EvnDive());
        // A self-transition: SwitchTo runs GetOut and then GetIn on the same EXTRA_JUMP action,
        // re-entering it.
        AddActionEventRelation(ActionCode.EXTRA_JUMP, ActionCode.EXTRA_JUMP, new EvnDJump());

        //RAGDOLL

        //general killing surface event
        AddActionEventRelationToAll(ActionCode.RAGDOLL, new EvnTouchKillingSurface(), false, new ActionCode[] 
        {
            ActionCode.BOUNCE
        });

        // Every state except RAGDOLL and ATTACK_BOSS itself gets this one EvnAttackBoss instance;
        // the RAGDOLL call above reaches every state except BOUNCE and RAGDOLL.
        AddActionEventRelationToAll(ActionCode.ATTACK_BOSS, new EvnAttackBoss(), false, new ActionCode[]
        {
            ActionCode.RAGDOLL
        });
    }

    /// <summary>
    /// Array position is the ActionCode value used by SwitchTo, CanSwitchTo and Restart, so this
    /// order has to follow the enum; the 23 entries also bound which codes can ever be entered.
    /// </summary>
    private void InitializeActions()
    {
        actions = new IAction[] {   new ActRunning(gameObject), 
                                    new ActJumping(gameObject), 
                                    new ActSuperSprint(gameObject), 
                                    new ActDrag(gameObject),
                                    new ActDoubleJumping(gameObject),
                                    new ActWallJump(gameObject),
                                    new ActBounce(gameObject),
                                    new ActRoll(gameObject),
                                    new ActDramaticJump(gameObject),
                                    new ActClimb(gameObject),
                                    new ActClimbEnd(gameObject),
                                    new ActTrip(gameObject),
                                    new ActDive(gameObject),
                                    new ActDoubleJumpSide(gameObject),
                                    new ActExtraJump(gameObject),
                                    new ActRespawn(gameObject),
                                    new ActAttackGeneric(gameObject),
                                    new ActAttackJump(gameObject),
                                    new ActAttackDoubleJump(gameObject),
                                    new ActAttackAir(gameObject),
                                    new ActAttackGround(gameObject),
                                    new ActAttackBoss(gameObject),
                                    new ActRagdoll(gameObject)
                                };
    }

    /// <summary>
    /// Creates a cell's list on first use; indices of 24 or more throw.
    /// </summary>
    private void AddActionEventRelation(ActionCode from, ActionCode to, IEvent evt)
    {
        int fromId = (int)from;
        int toId = (int)to;
        if (evnMatrix[fromId, toId] == null)
        {
            evnMatrix[fromId, toId] = new List<IEvent>();
        }

        evnMatrix[fromId, toId].Add(evt);
    }

    /// <summary>
    /// Loops over codes from RUNNING up to value 23 and adds the same evt to each row, skipping
    /// rows listed in exceptFrom and, unless sameId is true, the target's own row so a state does
    /// not transition into itself.
    /// </summary>
    private void AddActionEventRelationToAll(ActionCode to, IEvent evt, bool sameId = false, ActionCode[] exceptFrom = null)
    {
        for (ActionCode ac = ActionCode.RUNNING; (int)ac < 24; ++ac)
        {
            if (ExceptFrom(ac, exceptFrom))
            {
                if (sameId || ac != to)
                    AddActionEventRelation(ac, to, evt);
            }
        }
    }

    /// <summary>
    /// Returns true when code should receive the event: for a null list every time, otherwise only
    /// if code is absent from the list.
    /// </summary>
    bool ExceptFrom(ActionCode code, ActionCode[] exceptFrom)
    {
        if (exceptFrom == null)
            return true;

        for (int i = 0; i < exceptFrom.Length; ++i)
        {
            if (code == exceptFrom[i])
                return false;
        }
                
        return true;
    }
}
