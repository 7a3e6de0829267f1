using UnityEngine;

public class SceneEscaper : MonoBehaviour {
	protected bool _bGamePaused;		//pause on/off flag
	protected bool _bTouched;			//touch check flag.

	public bool GamePaused {
		get { return _bGamePaused; }
	}
	
	void Start () {
		
	}

	void Update () {
		//Loagding 중이라면 주문을 받지 않겠습니다.
		if (Application.isLoadingLevel) return;
		
		if (Input.touchCount > 0) {
			// Remembers whether the latest touch was a tap, to tell a touch dismissal from a
			// second back-key press.
			_bTouched = (Input.GetTouch (0).tapCount > 0) ? true : false;
		}
		
		//Esc 키를 눌렀다 때면 일단 Pause된걸로 봄
		if (!_bGamePaused) {
			//For Mobile device (Android, iPhone, iPad) - 안드로이드와 iOS는 물리 Esc 키가 없으므로 버튼을 대신 사용
			if (Input.GetKeyUp (KeyCode.Escape) || Input.GetKeyUp(KeyCode.Pause) || Input.GetKeyUp(KeyCode.Menu)) {
				PauseApp ();
				return;
			}
		}

		//일단 멈춘 상태에서 Esc 한번 더 누른걸로 체크
		if (_bGamePaused) {
			//esc or 터치를 때면 ok 로 간주
			if (Input.GetKeyUp (KeyCode.Escape) || Input.GetMouseButtonUp(0)) {
				// While paused, a tap or click closes the prompt and resumes; a second back press
				// with no tap ends the process.
				if (_bTouched || Input.GetMouseButtonUp(0)) {
					//창끄기
					MsgPopupWindow1.instance.Close();
					ResumeApp ();
				} else {
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				}
			}
		}
	}
	
	//Pause 관련
	void OnApplicationPause (bool paused) {
		if (paused) {
			PauseApp ();
		}
	}
	
	//홈 또는 메뉴 키 눌렀던거 다시 눌러서 돌림
	void ResumeApp() {
		_bGamePaused = false;
	}

	//홈 또는 메뉴 키 눌럿을 때 오는 곳
	void PauseApp() {
		// Does nothing while a popup is already open, so the quit prompt never stacks.
		if(MsgPopupWindow1.instance.isOpen) return;
		
		MsgPopupWindow1.instance.Open2(onClickOk, onClickNo, "Do you want to quit?",2);
		
		_bTouched = false;
		_bGamePaused = true;
	}
	
	public void onClickOk() {
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
	
	public void onClickNo() {
		ResumeApp();
	}
}
