// Stand-in for the web view plug-in (WebViewObject): no browser here; it keeps the URL and its history, and logs.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	readonly List<string> m_History = new List<string>();

	public string Url
	{
		get { return m_History.Count > 0 ? m_History[m_History.Count - 1] : null; }
	}

	// The callback gets the page's messages (Unity.call); no page runs here, so none come.
	public void Init(Action<string> cb)
	{
		Debug.Log("[webview] init");
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Debug.Log("[webview] margins " + left + " " + top + " " + right + " " + bottom);
	}

	// A view scale.x by scale.y pixels whose centre stands center pixels off the screen's centre.
	public void SetCenterPositionWithScale(Vector2 center, Vector2 scale)
	{
		float left = (Screen.width - scale.x) / 2f + center.x;
		float bottom = (Screen.height - scale.y) / 2f + center.y;
		SetMargins((int)left, (int)(Screen.height - bottom - scale.y), (int)(Screen.width - left - scale.x), (int)bottom);
	}

	public void LoadURL(string url)
	{
		m_History.Add(url);
		Debug.Log("[webview] load " + url);
	}

	public void SetVisibility(bool v)
	{
		Debug.Log("[webview] " + (v ? "shown" : "hidden"));
	}

	void OnDestroy()
	{
		Debug.Log("[webview] closed " + Url);
	}

	// Only going back in the history has an effect; other scripts are logged.
	public void EvaluateJS(string js)
	{
		Debug.Log("[webview] evaluate " + js);
		if (js.Trim() == "window.history.back();" && m_History.Count > 1)
		{
			m_History.RemoveAt(m_History.Count - 1);
			Debug.Log("[webview] back to " + Url);
		}
	}
}
