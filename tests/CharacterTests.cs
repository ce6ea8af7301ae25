/*
 * Drives the player character through the test host frame by frame and checks its movement, state
 * switches, effects and enemies against fixed numbers. Each test builds ground boxes on layer 8
 * with Ground and spawns the player with Player, which already steps one frame. It then feeds
 * input through Press or Touch, each of which sets one frame of input and steps, and advances time
 * with Run or Until. Every step uses the same Dt, so a position after a given time is the same on
 * each run. The tests share only the GameTest host and scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class CharacterTests : GameTest
{
    /// <summary>
    /// Fixed frame length for every step in this class, so Run(0.2f, Dt) is ten frames and
    /// distances reached in a given time are repeatable.
    /// </summary>
    const float Dt = 0.02f;

    /// <summary>A floor box on layer 8, 20 wide, from z0 to z1, its top at the given height.</summary>
    static void Ground(float z0, float z1, float top)
    {
        var g = Make("Ground", typeof(BoxCollider));
        g.layer = 8;
        // The box is 1 high, so centring it half a unit below top puts its upper face exactly at
        // top; e.g. Ground(80, 300, -3) is centred at y -3.5 and z 190, and is 220 deep.
        g.transform.position = new Vector3(0, top - 0.5f, (z0 + z1) / 2);
        g.GetComponent<BoxCollider>().size = new Vector3(20, 1, z1 - z0);
    }

    /// <summary>The player as its scene holds it, after its first frame.</summary>
    static CharStateMachine Player()
    {
        var p = Make("Player", typeof(CharacterController));
        // With height 2.1 and centre 1.1 the capsule bottom sits 0.05 above the transform; the
        // slide check expects the height to come back to exactly 2.1.
        p.GetComponent<CharacterController>().height = 2.1f;
        p.GetComponent<CharacterController>().center = new Vector3(0, 1.1f, 0);
        var model = Make("Model", typeof(Animator));
        model.transform.SetParent(p.transform, false);
        // These exact names matter: the combo test expects its feedback object to be parented to
        // the Character1_Hips child under Character1_Reference.
        Make("Character1_Reference").transform.SetParent(model.transform, false);
        Make("Character1_Hips").transform.SetParent(model.transform.Find("Character1_Reference"), false);
        p.AddComponent<Character>().model = model;
        var sm = p.AddComponent<CharStateMachine>();
        // One step so the components have run their first frame before a test reads any state.
        Host.Step(Dt);
        return sm;
    }

    static void Press(KeyCode key)
    {
        // Sets the key as this frame's input and steps once, so a state change it causes can be
        // asserted as soon as Press returns.
        Input.SetFrameInput(new[] { key });
        Host.Step(Dt);
    }

    /// <summary>
    /// Steps Dt at a time until the state matches or the limit passes, and returns false on
    /// time-out, which is why callers wrap it in Assert.True.
    /// </summary>
    static bool Until(CharStateMachine sm, ActionCode state, float seconds = 2f) => Host.StepUntil(() => sm.GetCurrentState() == state, seconds, Dt);

    [Fact]
    public void CharacterRunsSteersJumpsSlidesAndFalls()
    {
        // Flat ground up to z 80, then a floor 3 lower up to z 300; the drop at 80 is where
        // DRAMATIC_JUMP is expected and where the final landing near y -3 comes from.
        Ground(-10, 80, 0);
        Ground(80, 300, -3);
        var sm = Player();
        var t = sm.transform;
        var cc = sm.GetComponent<CharacterController>();
        // Grounded is checked on each of the 25 frames (0.5 s), so a single frame off the floor
        // fails the test; by then the player should have passed z 4.
        for (int i = 0; i < 25; i++) { Host.Step(Dt); Assert.True(cc.isGrounded); }
        Assert.Equal(ActionCode.RUNNING, sm.GetCurrentState());
        Assert.True(t.position.z > 4);

        Press(KeyCode.RightArrow);
        Run(0.3f, Dt);
        // One lane step to the right should settle at x 3.5 within 0.3 s.
        Assert.Equal(3.5f, t.position.x, 3);

        Press(KeyCode.UpArrow);
        Assert.Equal(ActionCode.JUMPING, sm.GetCurrentState());
        Run(0.2f, Dt);
        Assert.True(t.position.y > 1.5f);
        Assert.True(Until(sm, ActionCode.RUNNING));
        Run(0.2f, Dt);
        // Back on the upper ground, whose top is 0, the player must be within 0.2 of it.
        Assert.InRange(t.position.y, -0.2f, 0.2f);

        Press(KeyCode.UpArrow);
        Run(0.2f, Dt);
        // Height at 0.2 s into the first jump; the second press in the air must switch to
        // DOUBLE_JUMP and lift the player above this.
        float y = t.position.y;
        Press(KeyCode.UpArrow);
        Assert.Equal(ActionCode.DOUBLE_JUMP, sm.GetCurrentState());
        Run(0.1f, Dt);
        Assert.True(t.position.y > y);
        Assert.True(Until(sm, ActionCode.RUNNING));

        Press(KeyCode.DownArrow);
        Assert.Equal(ActionCode.DRAGGING, sm.GetCurrentState());
        // Sliding shrinks the controller to 0.7, and returning to RUNNING restores the 2.1 set in
        // Player.
        Assert.Equal(0.7f, cc.height);
        Assert.True(Until(sm, ActionCode.RUNNING));
        Assert.Equal(2.1f, cc.height);

        // Runs on without input until the ground ends at z 80, allowing up to 8 s to reach that
        // edge.
        Assert.True(Until(sm, ActionCode.DRAMATIC_JUMP, 8f));
        Assert.True(t.position.z > 80);
        Assert.True(Until(sm, ActionCode.RUNNING));
        Run(0.2f, Dt);
        // Landed on the lower floor, whose top is at -3.
        Assert.InRange(t.position.y, -3.2f, -2.8f);
    }

    [Fact]
    public void ComboAndShieldEffectsFollowThePlayer()
    {
        // The audio manager, a MainCamera-tagged camera with PlayerCamera, and the power-up
        // manager are set up before the player; the combo checks read the camera's position.
        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.Mixer = new AudioMixer();
        audio.PlayMusic("Location1");
        var cam = Make("Camera", typeof(Camera), typeof(PlayerCamera));
        cam.tag = "MainCamera";
        var powerUps = MonoBehaviorSingleton<PowerUpManager>.Instance;
        Ground(-10, 300, 0);
        var sm = Player();

        // Three enemies in a row start a combo.
        for (int i = 0; i < 3; i++) ComboManager.Instance.EnemyTaken();
        // Single fails if the combo spawned no feedback object or more than one.
        var combo = Scene.objects.Single(g => g.name == "ComboFeedback(Clone)");
        Assert.Equal("Character1_Hips", combo.transform.parent.name);
        Run(0.2f, Dt);
        // While the combo runs the camera is expected off the origin; 5 s later the feedback is
        // inactive, the camera is back at zero and a ComboFinish clone is active.
        Assert.NotEqual(Vector3.zero, cam.transform.position);
        Run(5f, Dt);
        Assert.False(combo.activeSelf);
        Assert.Equal(Vector3.zero, cam.transform.position);
        Assert.Contains(Scene.objects, g => g.name == "ComboFinish(Clone)" && g.activeSelf);

        // The shield effect already exists, inactive, before any shield power-up is given.
        var shield = Scene.objects.Single(g => g.name == "ShieldEffect(Clone)");
        Assert.False(shield.activeSelf);
        powerUps.ActivatePowerUp(PowerUpTypes.PowerUpShield, 10f);
        Run(0.5f, Dt);
        Assert.True(shield.activeSelf);
        // The shield must sit half a unit behind the player in z, to three decimals.
        Assert.Equal(sm.transform.position.z - 0.5f, shield.transform.position.z, 3);
    }

    [Fact]
    public void RulesLanesTouchesDoubleJumpOnceKillOnceRespawn()
    {
        Ground(-10, 500, 0);
        var sm = Player();
        var t = sm.transform;
        // The outer lanes are the limits.
        for (int i = 0; i < 4; i++) { Press(KeyCode.LeftArrow); Run(0.2f, Dt); }
        Assert.Equal(-7f, t.position.x, 3);
        for (int i = 0; i < 6; i++) { Press(KeyCode.RightArrow); Run(0.2f, Dt); }
        Assert.Equal(7f, t.position.x, 3);

        // A short touch is a tap (attack), a long one a swipe.
        Touch(new Vector2(100, 100), new Vector2(110, 105));
        Assert.Equal(ActionCode.ATTACK_GENERIC, sm.GetCurrentState());
        Assert.True(Until(sm, ActionCode.RUNNING, 0.6f));
        // An upward move of 200 pixels is read as a jump.
        Touch(new Vector2(100, 100), new Vector2(100, 300));
        Assert.Equal(ActionCode.JUMPING, sm.GetCurrentState());

        // One double jump per jump.
        Press(KeyCode.UpArrow);
        Assert.Equal(ActionCode.DOUBLE_JUMP, sm.GetCurrentState());
        // While already in DOUBLE_JUMP a further double jump is refused; after landing and jumping
        // again it is allowed.
        Assert.False(sm.CanSwitchTo(ActionCode.DOUBLE_JUMP));
        Assert.True(Until(sm, ActionCode.RUNNING));
        Press(KeyCode.UpArrow);
        Assert.True(sm.CanSwitchTo(ActionCode.DOUBLE_JUMP));
        Assert.True(Until(sm, ActionCode.RUNNING));

        // The first kill switches to the ragdoll once and throws it back; a second one is ignored.
        int switches = 0;
        // Counts CharChangeState events; the listener is removed at the end so it does not outlive
        // this test.
        OnGameEvent count = (s, e) => switches++;
        GameEventDispatcher.AddListener("CharChangeState", count);
        var at = t.position;
        sm.KillPlayer(Vector3.back + Vector3.up, 8000, DeathType.KILLING_SURFACE);
        // The second kill has a larger force and another death type; it must neither switch state
        // again nor change the throw.
        sm.KillPlayer(Vector3.forward, 50000, DeathType.EXPLOSION);
        Assert.Equal(ActionCode.RAGDOLL, sm.GetCurrentState());
        Run(0.2f, Dt);
        // A throw along back plus up must leave the player behind where it died and more than 0.5
        // above it.
        Assert.True(t.position.z < at.z && t.position.y > at.y + 0.5f);
        Run(2f, Dt);
        Assert.Equal(ActionCode.RAGDOLL, sm.GetCurrentState());
        // Exactly one state-change event across both kills and 2 s of ragdoll.
        Assert.Equal(1, switches);
        GameEventDispatcher.RemoveListener("CharChangeState", count);

        // A respawn inside a boss area clears it; leaving it then leaves the count at zero.
        sm.OnEnterBossArea();
        sm.ResetChar(true);
        sm.OnExitBossArea();
        sm.OnEnterBossArea();
        // Entering again after the respawn must read as inside, so the exit that followed the
        // respawn did not push the count below zero.
        Assert.True(sm.AlreadyInsideBossArea());
        sm.OnExitBossArea();
        Assert.Equal(ActionCode.RESPAWN, sm.GetCurrentState());
        Assert.False(sm.TouchingKillingSurface);
        // The respawn puts the player back in the centre lane.
        Assert.Equal(0f, t.position.x);
        Run(0.2f, Dt);
        // Restart resumes running; 0.5 s of running should cover more than 4 in z.
        sm.Restart();
        Assert.Equal(ActionCode.RUNNING, sm.GetCurrentState());
        float z = t.position.z;
        Run(0.5f, Dt);
        Assert.True(t.position.z > z + 4);
    }

    [Fact]
    public void RagdollThrownOnFlatFloorStopsWithinItsFrictionDistance()
    {
        Ground(-10, 300, 0);
        var sm = Player();
        var t = sm.transform;
        Run(0.5f, Dt);
        float z = t.position.z;
        sm.KillPlayer(Vector3.back, 8000, DeathType.KILLING_SURFACE);
        // Grounded, it keeps 1 - Friction * dt of its speed v each frame: it slides at most v * dt / (Friction * dt).
        float reach = 8000 / ActRagdoll.Mass / ActRagdoll.Friction;
        Run(3f, Dt);
        // After 3 s the slide must lie between 95% and 100% of that bound.
        Assert.InRange(z - t.position.z, 0.95f * reach, reach);
    }

    static void Touch(Vector2 from, Vector2 to)
    {
        // A touch is two frames, Began at from and then Ended at to; the distance between the two
        // points is what separates a tap from a swipe.
        Input.SetFrameInput(touches: new[] { new Touch { phase = TouchPhase.Began, position = from } });
        Host.Step(Dt);
        Input.SetFrameInput(touches: new[] { new Touch { phase = TouchPhase.Ended, position = to } });
        Host.Step(Dt);
    }

    [Fact]
    public void RobotsWaitThenRiseWhenThePlayerComesNear()
    {
        Ground(-10, 300, 0);
        Player();
        // The near robot stands at z 20 and the far one at z 60; the player starts at z 0.
        Transform near = Robot(20), far = Robot(60);
        // Both wait 1 s; the near one is in reach already and rises in 0.5 s.
        Run(0.9f, Dt);
        // At about 0.9 s the near robot is still down at -4, inside its 1 s wait.
        Assert.Equal(-4f, near.localPosition.y);
        Run(0.4f, Dt);
        // At about 1.3 s it is partway up.
        Assert.InRange(near.localPosition.y, -3.9f, 1.9f);
        Run(0.3f, Dt);
        // It is fully up at 1.6 s, 0.5 s after its wait ended.
        Assert.Equal(new Vector3(3.5f, 2, 20), near.localPosition);
        // The player (10/s) comes within 30 in z of the far one after 3 s.
        Run(1.2f, Dt);
        // At about 2.8 s the far robot is still down; it starts rising at 3 s and is up by 3.5 s.
        Assert.Equal(-4f, far.localPosition.y);
        Run(0.7f, Dt);
        Assert.Equal(new Vector3(3.5f, 2, 60), far.localPosition);
        // Once up, neither robot moves again.
        Run(1f, Dt);
        Assert.Equal(new Vector3(3.5f, 2, 20), near.localPosition);
        Assert.Equal(new Vector3(3.5f, 2, 60), far.localPosition);
    }

    /// <summary>A robot placed in the scene at z, from y -4 to 2, enabled as its level chunk would be.</summary>
    static Transform Robot(float z)
    {
        var go = new GameObject("Robot");
        // The object is inactive while startPosY and endPosY are set, so both values are in place
        // before the component's enable-time code runs when the object is activated.
        go.SetActive(false);
        go.transform.localPosition = new Vector3(3.5f, 0, z);
        var r = go.AddComponent<Robot_03>();
        r.startPosY = -4;
        r.endPosY = 2;
        go.SetActive(true);
        return go.transform;
    }
}
