using UnityEngine;

/// <summary>
/// The player's character: its model and its state machine. On start it gives the machine its
/// shadow, which follows the model.
/// </summary>
public class Character : MonoBehaviour
{
    public GameObject model;

    private CharStateMachine stateMachine;

    public CharStateMachine CharacterStateMachine
    {
        get
        {
            if (stateMachine == null)
                stateMachine = GetComponent<CharStateMachine>();
            return stateMachine;
        }
    }

    void Start()
    {
        if (CharacterStateMachine != null)
            CharacterStateMachine.addShadow(model != null ? model.transform : transform);
    }
}
