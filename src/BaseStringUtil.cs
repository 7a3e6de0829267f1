using System.Text;

/// <summary>
/// Text to bytes and back, as UTF-8.
/// </summary>
public static class BaseStringUtil
{
	public static byte[] StringToByte(string text)
	{
		return Encoding.UTF8.GetBytes(text);
	}

	public static string ByteToString(byte[] bytes)
	{
		return Encoding.UTF8.GetString(bytes);
	}
}
