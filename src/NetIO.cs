/*
 * Encrypt turns JSON object text into BSON, gzips it and Rijndael-encrypts it; Decrypt runs the
 * same three steps in reverse and returns JSON text. Both methods must derive an identical key.
 * The key string, the salt rule, ECB mode and zero padding therefore have to stay the same in
 * both.
 */
using System.Text;
using System.IO;
using System.Security.Cryptography;

using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Bson;

using Ionic.Zlib;

public static class NetIO
{
	/// <summary>
	/// 데이타 암호화 (Bson -> GZip -> Rijndael압축)
	/// </summary>
	/// <param name="data"></param>
	/// <returns></returns>    
	public static byte[] Encrypt(string data)
    {
        // data -> Bson 으로 변환
        byte[] bsonStreamData = new byte[0];
        using (var bsonStream = new MemoryStream())
        {
            using (var bsonWriter = new BsonWriter(bsonStream))
            {
                var serializer = new JsonSerializer();
                // JObject.Parse accepts only a JSON object, so array, scalar or malformed text
                // throws here.
                var obj = JObject.Parse(data);
                serializer.Serialize(bsonWriter, obj);
            }

            // Read only after the BsonWriter is disposed, so the document has been fully written.
            bsonStreamData = bsonStream.ToArray();
        }

        // Bson -> GZip 으로 변환
        byte[] compressedStreamData = new byte[0];
        using (var compressedStream = new MemoryStream())
        {
            using(GZipStream gzipStream = new GZipStream(compressedStream, CompressionMode.Compress))
            {
                gzipStream.Write(bsonStreamData, 0, bsonStreamData.Length);
            }

            // Taken after the GZipStream is disposed, because the gzip trailer is written only
            // when the stream closes.
            compressedStreamData = compressedStream.ToArray();
        }

        // 서버와 협의된 Security Key
        string securityKey = "SECURITY_KEY_PLACEHOLDER";
        // The salt is the ASCII decimal digits of the key's length, not the key itself.
        byte[] securityKeyBytes = Encoding.ASCII.GetBytes(securityKey.Length.ToString());

        PasswordDeriveBytes derivePassword = new PasswordDeriveBytes(securityKey, securityKeyBytes);
        RijndaelManaged rijndaelManaged = new RijndaelManaged();
        // 32 bytes gives a 256-bit key. ECB uses no IV, so only the key has to match between the
        // two ends.
        rijndaelManaged.Key = derivePassword.GetBytes(32);
        rijndaelManaged.Mode = CipherMode.ECB;
        // Zeros padding rounds the output up to whole 16-byte blocks; for example, 37 compressed
        // bytes become 48 bytes of ciphertext.
        rijndaelManaged.Padding = PaddingMode.Zeros;

        // GZip -> Rijndael 변환
        var encoding = rijndaelManaged.CreateEncryptor();
        var encodedBin = encoding.TransformFinalBlock(compressedStreamData, 0, compressedStreamData.Length);

        return encodedBin;
    }

	/// <summary>
	/// 데이타 복호화 (Rijndael -> GZip -> Bson)
	/// </summary>
	/// <param name="data"></param>
	/// <returns></returns>
	public static string Decrypt(byte[] data)
    {
        string finalData = string.Empty;

        // 서버와 협의된 Security Key
        string securityKey = "SECURITY_KEY_PLACEHOLDER";
        // ToString("") formats an int the same way as ToString(), so this salt matches the one
        // Encrypt builds.
        byte[] securityKeyBytes = Encoding.ASCII.GetBytes(securityKey.Length.ToString(""));

        PasswordDeriveBytes derivePassword = new PasswordDeriveBytes(securityKey, securityKeyBytes);
        RijndaelManaged rijndaelManaged = new RijndaelManaged();
        rijndaelManaged.Key = derivePassword.GetBytes(32);
        rijndaelManaged.Mode = CipherMode.ECB;
        rijndaelManaged.Padding = PaddingMode.Zeros;

        // Json.NET writes a byte[] as a base64 string and reads it back as the same bytes, so
        // base64Bytes has the content of data.
        string json = JsonConvert.SerializeObject(data);
        byte[] base64Bytes = JsonConvert.DeserializeObject<byte[]>(json);

        // Rijndael -> 복호화
        var decoding = rijndaelManaged.CreateDecryptor();
        // Zeros padding is not stripped on decryption, so decodedBin can end with up to 15 zero
        // bytes after the gzip data.
        byte[] decodedBin = decoding.TransformFinalBlock(base64Bytes, 0, base64Bytes.Length);

        byte[] bsonStreamData = new byte[0];

        // GZip -> Bson 으로 변환
        using (var decompressedStream = new GZipStream(new MemoryStream(decodedBin), CompressionMode.Decompress))
        {
            const int size = 1024;
            byte[] buffer = new byte[size];
            using (MemoryStream memory = new MemoryStream())
            {
                int count = 0;
                // Reads in 1024-byte chunks until Read returns 0, since the decompressed size is
                // not known in advance.
                do
                {
                    count = decompressedStream.Read(buffer, 0, size);
                    if (count > 0)
                    {
                        memory.Write(buffer, 0, count);
                    }
                }
                while (count > 0);
                bsonStreamData = memory.ToArray();
            }
        }

        // Bson -> data 으로 변환
        using (var bsonStream = new MemoryStream(bsonStreamData))
        {
            using (var reader = new BsonReader(bsonStream))
            {
                var serializer = new Newtonsoft.Json.JsonSerializer();
                // BsonReader reads the root as an object, which matches Encrypt always writing a
                // JObject. The result is re-serialised, so its formatting can differ from the text
                // Encrypt was given.
                finalData = JsonConvert.SerializeObject(serializer.Deserialize(reader));
            }
        }

        return finalData;
    }
}
