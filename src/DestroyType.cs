/// <summary>
/// What a DestroyAlon pickup is (its _Type); magnets pull coins only.
/// </summary>
public enum DestroyType
{
	COIN = 0
}
