/// <summary>
/// String constants naming network events, each equal to its own name.
/// </summary>
public class NetEvent
{
	public const string SERVERERROR = "SERVERERROR";
	public const string LOGIN = "LOGIN";
	public const string GAMESTART = "GAMESTART";
	public const string GAMEEND = "GAMEEND";
}
