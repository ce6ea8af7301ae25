/// <summary>
/// Game logic lifecycle contract, where Update reports its outcome as a GameLogicState value.
/// </summary>
public interface IGameLogic
{
	void Start();
	GameLogicState Update();
	void Lose();
	void Win();
	void Reset();
	void Stop();
	void Resume();
	void PlayerDead();
}
