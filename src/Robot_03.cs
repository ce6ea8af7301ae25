/*
 * Overrides Moving to slide the robot from its start to its end position over timeToReachPosition
 * seconds, then switch to idle.
 */
using UnityEngine;

public class Robot_03 : RobotsBehaviour
{
    protected override void Moving()
    {
        base.Moving();
        // With 0.5 s and 0.02 s frames, each frame adds 0.04, so progress reaches 1 after 25
        // frames.
        acumTime += Time.deltaTime / timeToReachPosition;
        transform.localPosition = Vector3.Lerp( startPosition, endPosition, acumTime );
        if( acumTime >= 1.0f )
        {
            currentState = RobotsBehaviour.State.idle;
        }
    }
}
