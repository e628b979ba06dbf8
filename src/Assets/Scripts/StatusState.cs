/// <summary>
/// States a fighter's status takes in a fight, Normal to Dead.
/// </summary>
public enum StatusState
{
	Normal,
	TakeDamage,
	Brake,
	Stunt,
	Block,
	Dead
}
