using UnityEngine;


/// <summary>
/// IGameLogic.Update returns one of these. Stopped is 0, so an unset state reads as Stopped.
/// </summary>
public enum GameLogicState
{
	Stopped,
	Playing,
	Revive,
	Boss,
	BossDefeated,
	Lose,
	Win,
    WinWaitingPopUp
}

/// <summary>
/// Supported shoot types, might change and be a mix of flags, I think for now, to make it easier, lets
/// handle it as a single class state
/// </summary>
public enum ShootType {
	None,		/// This is just for when we want to return any type of shoot availble
	Ground,
	Jump,
	DoubleJump
}


/// <summary>
/// This enum list describes the sound types
/// </summary>
public enum SndType {
	/// <summary>
	/// SND_FX is 0, so it is the default for an unset sound type.
	/// </summary>
	SND_FX,			/// Sound Effect
	SND_MUSIC,		/// Background music
	SND_FX_OFTEN,	/// Sound Effect often. used for sound effects that play so regulary that we want to keep then
	/// in memory, another words, do not destroy them
	SND_GUI,
	SND_AVATAR
}
