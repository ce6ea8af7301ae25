/// <summary>
/// There are two power-up kinds: PowerUpMagnet is zero and PowerUpShield is one.
/// </summary>
public enum PowerUpTypes
{
	PowerUpMagnet,
	PowerUpShield
}
