/// <summary>
/// Steps of the equipment tutorial raised through EventGenerator.UpdateTutorialEvent.
/// </summary>
public enum TutorialEvent
{
	TakeDummyEquipment = 0,
	SetEquipment,
	AlchemyResultBefore,
}
