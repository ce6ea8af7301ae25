/// <summary>
/// Tutorial trigger type.
/// </summary>
public enum TutorialTriggerType
{
	/// <summary>
	/// Values follow declaration order from zero, so FlyingEnemy_1 is 18, and reordering shifts
	/// every later value.
	/// </summary>
	SwipeRight,
	SwipeLeft,
	Jump,
	DoubleJump,
	Smash,
	Slide,
	Tap,
	FlyKick,
	BicycleKick,
	Idle,
	Goalkepper_1,
	Goalkepper_2,
	AirEnemy_1,
	AirEnemy_2,
	RobustoEnemy_1,
	RobustoEnemy_2,
	RobustoEnemy_3,
	RobustoEnemy_4,
	FlyingEnemy_1,
}
