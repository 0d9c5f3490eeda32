/// <summary>
/// Equipment slots and item types share names but not numbers, so a value cannot be cast from one
/// enum to the other by number.
/// </summary>
public enum EquipmentSlotType
{
	head = 0,
	shoulders = 1,
	chest = 2,
	belt = 3,
	legs = 4,
	boots = 5,
	ring = 6,
	amulet = 7,
	weapon = 8,
	offhand = 9,
	gloves = 10,
	consumable = 11
}

public enum ItemType
{
	weapon = 0,
	shield = 1,
	ring = 2,
	amulet = 3,
	helmet = 4,
	chest = 5,
	pants = 6,
	belt = 7,
	shoulders = 8,
	gloves = 9,
	boots = 10,
	consumable = 11
}
