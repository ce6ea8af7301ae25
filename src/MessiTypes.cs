/// <summary>
/// None is declared last, so its value is 15, and the default value is FlyingKick.
/// </summary>
public enum MessiTypes
{
	FlyingKick,
    BicycleKick,
	El19,
	El30,
	LM10,
	Carioca,
	TrainingMessi,
	Messibot,
	Shaolin,
	SuperMessi,
	TheFlea,
	MessiJones,
	MessiL1000,
	Suitup,
	TheMessias,
	None
}
