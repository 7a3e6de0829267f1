using Newtonsoft.Json.Linq;
using Xunit;

public class NetIOTests
{
	[Fact]
	public void PacketEncryptedAsTheClientSendsItDecryptsToTheSameJson()
	{
		string json = "{\"user_id\":\"u1\",\"auth_token\":\"t\",\"deck\":[1,2,3],\"nick\":\"러너\"}";
		byte[] sent = NetIO.Encrypt(json);
		Assert.NotEqual(System.Text.Encoding.UTF8.GetBytes(json), sent);
		Assert.True(JToken.DeepEquals(JObject.Parse(json), JObject.Parse(NetIO.Decrypt(sent))));
	}
}
