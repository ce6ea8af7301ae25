using UnityEngine;

/// <summary>
/// The player of the scene (the Character with the CharStateMachine) and its parts. It is looked up
/// once and looked up again after it is destroyed.
/// </summary>
public static class CharHelper
{
    private static Character player;

    public static Character GetPlayerCharacter()
    {
        if (player == null)
        {
            var machine = Object.FindObjectOfType<CharStateMachine>();
            player = machine != null ? machine.GetComponent<Character>() : null;
        }
        return player;
    }

    public static bool IsPlayerAvailable()
    {
        return GetPlayerCharacter() != null;
    }

    public static Transform GetPlayerTransform()
    {
        var character = GetPlayerCharacter();
        return character != null ? character.transform : null;
    }

    public static CharStateMachine GetCharStateMachine()
    {
        var character = GetPlayerCharacter();
        return character != null ? character.CharacterStateMachine : null;
    }

    public static Animator GetAnimator()
    {
        var character = GetPlayerCharacter();
        return character != null ? character.GetComponentInChildren<Animator>() : null;
    }

    public static CharSkin GetCharSkin()
    {
        var character = GetPlayerCharacter();
        return character != null ? character.GetComponentInChildren<CharSkin>() : null;
    }

    public static CharEffects GetEffects()
    {
        var character = GetPlayerCharacter();
        return character != null ? character.GetComponentInChildren<CharEffects>() : null;
    }

    /// <summary>
    /// Clears the animator's flags that the floor and the states set.
    /// </summary>
    public static void ResetAnimationFlags()
    {
        var anim = GetAnimator();
        if (anim == null)
            return;
        anim.SetBool("grounded", false);
        anim.SetBool("wallrunleft", false);
        anim.SetBool("wallrunright", false);
    }

    /// <summary>
    /// Puts the animator straight into the run animation.
    /// </summary>
    public static void ForceStateRun()
    {
        var anim = GetAnimator();
        if (anim != null)
            anim.SetTrigger("run");
    }
}
