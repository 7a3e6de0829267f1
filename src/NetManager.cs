using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using TELDELIX;
using UnityEngine;

public enum REST_METHOD
{
	POST = 0
}

public delegate void Callback<T>(T result);

/// <summary>
/// A transport failure: the request never got an answer the game could read.
/// </summary>
public class NetError
{
	public string ErrorInfo;
}

/// <summary>
/// Posts each packet to the game server as NetIO.Encrypt(json) and hands the decrypted answer to the
/// caller's callback on the frame loop. The server's address is the GAME_SERVER setting.
/// </summary>
public class NetManager : MonoBehaviour
{
	private static NetManager _instance;

	public NetProtoGame netproto;

	private string m_Server;

	public static NetManager Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("NetManager");
				UnityEngine.Object.DontDestroyOnLoad(go);
				_instance = go.AddComponent<NetManager>();
				_instance.netproto = go.AddComponent<NetProtoGame>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		string server = Environment.GetEnvironmentVariable("GAME_SERVER");
		m_Server = string.IsNullOrEmpty(server) ? "http://127.0.0.1:8080" : server.TrimEnd('/');
	}

	/// <summary>
	/// Answer code "99998" moves the game to another server.
	/// </summary>
	public void ServerCahnge(string server)
	{
		if (!string.IsNullOrEmpty(server))
		{
			m_Server = server.TrimEnd('/');
		}
	}

	public void Send<T>(REST_METHOD method, string path, object body, Callback<T> onSuccess, Callback<NetError> onError)
	{
		string json = body == null ? "{}" : JsonConvert.SerializeObject(body);
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["Content-Type"] = "application/octet-stream";
		WWW www = new WWW(m_Server + path, NetIO.Encrypt(json), headers);
		base.StartCoroutine(Wait<T>(path + " " + json, www, new ResponseHandler<T>(OnResponse<T>), onSuccess, onError));
	}

	private IEnumerator Wait<T>(string objToJson, WWW www, ResponseHandler<T> handler, Callback<T> onSuccess, Callback<NetError> onError)
	{
		yield return www;
		handler(objToJson, www, onSuccess, onError);
	}

	private void OnResponse<T>(string objToJson, object response, Callback<T> successCallback, Callback<NetError> errorCallback)
	{
		WWW www = (WWW)response;
		T res = default(T);
		NetError error = null;
		if (!string.IsNullOrEmpty(www.error) || www.bytes.Length == 0)
		{
			error = new NetError { ErrorInfo = www.error };
		}
		else
		{
			try
			{
				res = JsonConvert.DeserializeObject<T>(NetIO.Decrypt(www.bytes));
			}
			catch (Exception e)
			{
				error = new NetError { ErrorInfo = e.Message };
			}
		}
		if (error != null)
		{
			Debug.Log("[net] " + objToJson + " failed: " + error.ErrorInfo);
			if (errorCallback != null)
			{
				errorCallback(error);
			}
			else
			{
				NetworkEvent.Instance.ResponseEvent(NetEvent.SERVERERROR, error);
			}
			return;
		}
		if (successCallback != null)
		{
			successCallback(res);
		}
	}
}
