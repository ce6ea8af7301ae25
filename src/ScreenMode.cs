/// <summary>
/// SelectCharacter is zero and is therefore the default; Idle has the value six.
/// </summary>
public enum ScreenMode
{
	SelectCharacter,
	PowerUp,
	Boost,
	MissionDetails,
	Cash,
	CharacterDetails,
	Idle,
	FreeMessiCard,
	BuyPowerUp
}
