/// <summary>
/// Two collider-kind enumerations; ColliderType_old holds the first six ColliderType members with
/// identical values.
/// </summary>
public enum ColliderType
{
	Undefined = 0,
	Water = 1,
	Glass = 2,
	Holder = 3,
	SittingPlace = 4,
	Portal = 5,
	TriggerArea = 6,
	Car = 7,
	Bed = 8,
	CharactersTable = 9,
	ActtiveZone = 10,
}

public enum ColliderType_old
{
	Undefined = 0,
	Water = 1,
	Glass = 2,
	Holder = 3,
	SittingPlace = 4,
	Portal = 5,
}
