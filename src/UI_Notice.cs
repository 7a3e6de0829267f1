/*
 * Shows a web view inset from the screen edges by fixed fractions of the screen size. It remembers
 * the last opened address so Home can reload it, and closes the view whenever the component is
 * disabled.
 */
using UnityEngine;
using FyberPlugin;

public class UI_Notice : MonoBehaviour
{
	public UILabel	Title;
	public UILabel	Today;
	public GameObject	TodayCheck;

	string			m_resectHomeUrl;

	static float	s_leftMarginRadio = 55f/1200;
	static float	s_topMarginRadio = 370f/1600;
	static float	s_rightMarginRadio = 55f/1200;
	static float	s_bottomMarginRadio = 0.23046875f;

	void Awake()
	{
		Today.text = StringUtil.GetString(13);
		TodayCheck.SetActive(false);
	}

	public void OpenUrlRatio(string Uri)
	{
		// Margins scale with the screen: on a 1200x1600 screen, left and right are 55 pixels and
		// top is 370, with fractions truncated by the casts.
		int left = (int)(Screen.width * s_leftMarginRadio);
		int top = (int)(Screen.height * s_topMarginRadio);
		int right = (int)(Screen.width * s_rightMarginRadio);
		int bottom = (int)(Screen.height * s_bottomMarginRadio);

		Util.OpenUrl(Uri, left, top, right, bottom);
		m_resectHomeUrl = Uri;
	}

	public void setLabel( int stringIdx = 12 )
	{
		Title.text = StringUtil.GetString(stringIdx);
	}

	void OnDisable()
	{
		OnClickClose();
	}

	public void OnClickClose()
	{
		Util.CloseUrl();
	}

	public void Back()
	{
		Util.BackPage();
	}

	public void Home()
	{
		OpenUrlRatio(m_resectHomeUrl);
	}
}
