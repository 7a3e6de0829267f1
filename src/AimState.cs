/// <summary>
/// The lock-on state of an attack: no target, a target in sight, a target that can be hit.
/// </summary>
public enum AimState
{
	None = 0,
	Ready = 1,
	Attack = 2
}
