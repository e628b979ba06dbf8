/// <summary>
/// Equipment slots; this order indexes the per-type lists in Scenes.
/// </summary>
public enum TypeEquiptment
{
	Helm,
	TopArmor,
	LowArmor,
	OneHandWeapon,
	TwoHandWeapon,
	Shield
}
