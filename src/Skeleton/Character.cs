// SKELETON (temporary): compile-only declarations of the character area; each is replaced by its real class and deleted from here.
using System;
using UnityEngine;

public enum ActionCode { RUNNING = 0, JUMPING = 1, SUPER_SPRINT = 2, DRAGGING = 3, DOUBLE_JUMP = 4, WALL_JUMP = 5, BOUNCE = 6, ROLL = 7, DRAMATIC_JUMP = 8, CLIMB = 9, CLIMB_END = 10, TRIP = 11, DIVE = 12, DOUBLE_JUMP_SIDE = 13, EXTRA_JUMP = 14, RESPAWN = 15, ATTACK_GENERIC = 16, ATTACK_JUMP = 17, ATTACK_DOUBLE_JUMP = 18, ATTACK_AIR = 19, ATTACK_GROUND = 20, ATTACK_BOSS = 21, RAGDOLL = 22, STOPPED = 23 }

public interface IAction
{
    void GetIn(params object[] args);
    void GetOut();
    ActionCode GetState();
    void Update(float dt);
    bool CanGetIn();
}

public interface IEvent
{
    void SetStateMachineRef(CharStateMachine machine);
    void StateChange();
    bool Check();
}

public class ActRunning : IAction { public ActRunning(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)0; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActJumping : IAction { public ActJumping(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)1; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActSuperSprint : IAction { public ActSuperSprint(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)2; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActDrag : IAction { public ActDrag(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)3; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActDoubleJumping : IAction { public ActDoubleJumping(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)4; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActWallJump : IAction { public ActWallJump(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)5; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActBounce : IAction { public ActBounce(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)6; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActRoll : IAction { public ActRoll(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)7; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActDramaticJump : IAction { public ActDramaticJump(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)8; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActClimb : IAction { public ActClimb(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)9; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActClimbEnd : IAction { public ActClimbEnd(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)10; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActTrip : IAction { public ActTrip(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)11; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActDive : IAction { public ActDive(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)12; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActDoubleJumpSide : IAction { public ActDoubleJumpSide(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)13; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActExtraJump : IAction { public ActExtraJump(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)14; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActRespawn : IAction { public ActRespawn(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)15; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActAttackGeneric : IAction { public ActAttackGeneric(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)16; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActAttackJump : IAction { public ActAttackJump(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)17; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActAttackDoubleJump : IAction { public ActAttackDoubleJump(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)18; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActAttackAir : IAction { public ActAttackAir(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)19; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActAttackGround : IAction { public ActAttackGround(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)20; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActAttackBoss : IAction { public ActAttackBoss(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)21; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class ActRagdoll : IAction { public ActRagdoll(GameObject owner) { } public void GetIn(params object[] args) => throw new NotImplementedException(); public void GetOut() => throw new NotImplementedException(); public ActionCode GetState() => (ActionCode)22; public void Update(float dt) => throw new NotImplementedException(); public bool CanGetIn() => throw new NotImplementedException(); }
public class EvnJump : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnSuperSprint : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnDrag : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnBounce : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnFallDown : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnClimb : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnAttackGeneric : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnDJump : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnWinAttackBoss : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnTouchGround : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnWallJump : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnTouchGroundToRoll : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnDive : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnDramaticJump : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnDragOff : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnNotTouchGround : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnTouchGroundFromDJ : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnSideJump : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnClimbOff : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnTouchKillingSurface : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnAttackBoss : IEvent { public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }
public class EvnWaitForTimer : IEvent { public EvnWaitForTimer(float t) { } public void SetStateMachineRef(CharStateMachine machine) => throw new NotImplementedException(); public void StateChange() => throw new NotImplementedException(); public bool Check() => throw new NotImplementedException(); }

public class GameEvent { }

/// <summary>Dispatched by ComboManager when enemies are taken in a row; CharStateMachine listens for it by name.</summary>
public class StartComboEvent : GameEvent { }

public class CharChangeState : GameEvent
{
    public IAction CurrentState;
}

public static class GameEventDispatcher
{
    public static void AddListener(string name, OnGameEvent listener) => throw new NotImplementedException();
    public static void RemoveListener(string name, OnGameEvent listener) => throw new NotImplementedException();
    public static void Dispatch(object sender, GameEvent evt) => throw new NotImplementedException();
}

public enum DeathType { NONE, EXPLOSION, KILLING_SURFACE, FALL }

public class PoolableParticles : MonoBehaviour
{
    public void ForceStop() => throw new NotImplementedException();
}

public class EffectsFactory
{
    public static EffectsFactory Instance => throw new NotImplementedException();
    public PoolableParticles GetEffect(string name) => throw new NotImplementedException();
}

public class PlayerCamera : MonoBehaviour
{
    public void SetShake(bool on) => throw new NotImplementedException();
}

public class Character : MonoBehaviour
{
    public GameObject model;
    public CharStateMachine CharacterStateMachine => throw new NotImplementedException();
}

public class CharSkin : MonoBehaviour
{
    public void ResetBlink() => throw new NotImplementedException();
}

public class CharEffects : MonoBehaviour
{
    public void EnableBallSolidify() => throw new NotImplementedException();
    public void DisableBallSolidify() => throw new NotImplementedException();
}

public static class CharHelper
{
    public static Transform GetPlayerTransform() => throw new NotImplementedException();
    public static Character GetPlayerCharacter() => throw new NotImplementedException();
    public static bool IsPlayerAvailable() => throw new NotImplementedException();
    public static CharSkin GetCharSkin() => throw new NotImplementedException();
    public static Animator GetAnimator() => throw new NotImplementedException();
    public static void ResetAnimationFlags() => throw new NotImplementedException();
    public static CharStateMachine GetCharStateMachine() => throw new NotImplementedException();
    public static void ForceStateRun() => throw new NotImplementedException();
    public static CharEffects GetEffects() => throw new NotImplementedException();
}

public static class MovementHelper { public static void ResetHelper() => throw new NotImplementedException(); }
public static class InputManager { public static void Reset() => throw new NotImplementedException(); }
public static class CharAnimManager
{
    public static void WallRunRight() => throw new NotImplementedException();
    public static void WallRunLeft() => throw new NotImplementedException();
}
public static class Tag { public static bool IsPlatform(string tag) => throw new NotImplementedException(); }

public class Blob : MonoBehaviour
{
    public void SetTransformBase(Transform t) => throw new NotImplementedException();
}
