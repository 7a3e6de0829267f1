/*
 * Keeps at most one web view open. It is shown either inset by pixel margins or placed by center
 * and scale. Each open destroys the previous view, then creates, initializes, lays out, loads and
 * shows a new one. Callers can close the view or go back in its history, and CloseWhenTouch adds a
 * page script whose 'clicked' message the Init callback turns into hiding the view. On Android the
 * Escape key closes it.
 */
using UnityEngine;

// 위치 / 스케일 정보
public class WebViewPositionInfo
{
	public Vector2		m_center			= Vector2.zero;
	public Vector2		m_scale				= Vector2.one;
}

// 여백 정보
public class WebViewMarginInfo
{
	public int	m_left;
	public int	m_top;
	public int	m_right;
	public int	m_bottom;
}


public class WebViewClient : MonoBehaviour 
{
	/// <summary>
	/// The current web view, or null before the first open.
	/// </summary>
	WebViewObject	m_webViewObject;

	public bool isOpened
	{
		get { return (m_webViewObject != null); }
	}
	
	// 상, 하, 좌, 우 여백으로 표시
	public void OpenUrlWithMargins( string strUrl, int left, int top, int right, int bottom )
	{
		WebViewMarginInfo marginInfo	= new WebViewMarginInfo();
		marginInfo.m_left				= left;
		marginInfo.m_top				= top;
		marginInfo.m_right				= right;
		marginInfo.m_bottom				= bottom;
		
		OpenUrl( strUrl, null, marginInfo );
	}
	
	public void OpenUrlWithPositionAndScale( string strUrl, Vector2 center, Vector2 scale )
	{
		WebViewPositionInfo positionInfo	= new WebViewPositionInfo();
		positionInfo.m_center				= center;
		positionInfo.m_scale				= scale;

		OpenUrl( strUrl, positionInfo, null );
	}

	/// <summary>
	/// Each public caller passes exactly one of positionInfo and marginInfo, and whichever is
	/// non-null is applied.
	/// </summary>
	void OpenUrl( string strUrl, WebViewPositionInfo positionInfo, WebViewMarginInfo marginInfo )
	{
		if ( m_webViewObject != null )
		{
			Destroy( m_webViewObject.gameObject );
		}

		// 웹뷰 객체 생성
		m_webViewObject	= ( new GameObject("WebViewObject") ).AddComponent<WebViewObject>();

		// 웹뷰 초기화
		m_webViewObject.Init( (msg) => 
		                     {
		                     		Debug.Log( "Init:msg = " + msg );
		                     		// Only this message hides the view, and it is not destroyed,
		                     		// so isOpened stays true.
		                     		if ( msg == "clicked" )
									{
										m_webViewObject.SetVisibility( false );
									}
		                     });
		
		if ( marginInfo != null )
		{
			Debug.Log( "marginInfo" );
			m_webViewObject.SetMargins( marginInfo.m_left, marginInfo.m_top, marginInfo.m_right, marginInfo.m_bottom );
		}

		if ( positionInfo != null )
		{
			m_webViewObject.SetCenterPositionWithScale( positionInfo.m_center, positionInfo.m_scale );
		}

		// URL 로딩
		m_webViewObject.LoadURL( strUrl );

		// 웹뷰 표시
		m_webViewObject.SetVisibility( true );
	}

	public void CloseUrl()
	{
		if ( m_webViewObject != null )
		{
			Destroy( m_webViewObject.gameObject );
		}
	}

	public void Back( )
	{
		if ( m_webViewObject != null )
		{
			m_webViewObject.EvaluateJS( "window.history.back();" );
		}
	}

	// 웹뷰를 터치를 클릭으로 인식. 클릭시 다시 보이지 않게 설정
	public void CloseWhenTouch()
	{
		if ( m_webViewObject != null )
		{
			// Waits for the page's load event, then reports every click back through
			// Unity.call('clicked').
			m_webViewObject.EvaluateJS (@"window.addEventListener ( 'load', function () {window.addEventListener ( 'click', function () {Unity.call('clicked');}, false ); }, false);");
		}
	}
	
	void Update()
	{
		// The Android back button arrives as KeyCode.Escape, which GetKey reports on every frame
		// it is held.
		if ( Application.platform == RuntimePlatform.Android )
		{
			// 안드로이드 백키로 빠져나가기
			if ( Input.GetKey(KeyCode.Escape) )
			{
				CloseUrl();	
			}
		}
	}	                              
}
