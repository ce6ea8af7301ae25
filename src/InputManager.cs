using UnityEngine;

/// <summary>
/// The player's gestures of this frame: swipes and taps from the touches (a touch that travels
/// MinSwipe pixels between Began and Ended is a swipe, a shorter one a tap) or from the arrow keys
/// and space.
/// </summary>
public static class InputManager
{
    public const float MinSwipe = 50f;

    private enum Gesture
    {
        None,
        Left,
        Right,
        Up,
        Down,
        Tap
    }

    private static int frame = -1;
    private static Gesture gesture;
    private static bool touching;
    private static Vector2 touchStart;

    public static bool SwipeLeft()
    {
        return Read() == Gesture.Left;
    }

    public static bool SwipeRight()
    {
        return Read() == Gesture.Right;
    }

    public static bool SwipeUp()
    {
        return Read() == Gesture.Up;
    }

    public static bool SwipeDown()
    {
        return Read() == Gesture.Down;
    }

    public static bool Tap()
    {
        return Read() == Gesture.Tap;
    }

    /// <summary>
    /// Drops this frame's gesture and any touch in progress.
    /// </summary>
    public static void Reset()
    {
        frame = Time.frameCount;
        gesture = Gesture.None;
        touching = false;
    }

    /// <summary>
    /// Reads the input once a frame, so every reader of the frame sees the same gesture.
    /// </summary>
    private static Gesture Read()
    {
        if (frame == Time.frameCount)
            return gesture;
        frame = Time.frameCount;
        gesture = Gesture.None;
        if (Input.GetKeyDown(KeyCode.LeftArrow))
            gesture = Gesture.Left;
        else if (Input.GetKeyDown(KeyCode.RightArrow))
            gesture = Gesture.Right;
        else if (Input.GetKeyDown(KeyCode.UpArrow))
            gesture = Gesture.Up;
        else if (Input.GetKeyDown(KeyCode.DownArrow))
            gesture = Gesture.Down;
        else if (Input.GetKeyDown(KeyCode.Space))
            gesture = Gesture.Tap;

        foreach (var touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                touching = true;
                touchStart = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended && touching)
            {
                touching = false;
                var d = touch.position - touchStart;
                if (d.magnitude < MinSwipe)
                    gesture = Gesture.Tap;
                else if (Mathf.Abs(d.x) > Mathf.Abs(d.y))
                    gesture = d.x < 0f ? Gesture.Left : Gesture.Right;
                else
                    gesture = d.y < 0f ? Gesture.Down : Gesture.Up;
            }
        }
        return gesture;
    }
}
