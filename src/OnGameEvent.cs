/*
 * Event handler delegate that takes a sender object and a GameEvent argument.
 */
using UnityEngine;

public delegate void OnGameEvent( object sender, GameEvent e );
