/*
 * Turns touch and mouse input into gestures, reported through public callbacks and a pollable
 * swipe direction. On iOS and Android, Update tracks finger ids 0 to 2 and raises per-finger
 * private events, which all route into OnTouch to detect two- and three-finger taps. Elsewhere,
 * pressing both mouse buttons in one frame stands in for a two-finger tap. Left-button presses
 * drive a double-tap timer and a press state machine, which calls swipeDirection until a direction
 * is found or the button is released.
 */
using UnityEngine;


public class InputSwipeControl : MonoBehaviour 
{
	//----------------------------------------
	// 터치 움직임
	//----------------------------------------
	#region
	public enum ControlDirection 
	{
		Null, 
		Slide,
		Jump, 
		Right, 
		Left
	};
	
	public enum ETouch
	{
		Begin, 
		Move, 
		End, 
	};
	public delegate void onTouch(ETouch touch, int id, float x, float y, float dx, float dy); 
	#endregion


	//----------------------------------------
	// 콜백
	//----------------------------------------
	#region
    public delegate void onPressStart();
    public delegate void onPressing();
    public delegate void onPressEnd();
    public delegate void onDoubleTapped();
    public delegate void onTap2Fingers(float x, float y, float dx, float dy);
    public delegate void onTap3Fingers(float x, float y, float dx, float dy);


    public onPressStart OnPressStart;
    public onPressing OnPressing;
    public onPressEnd OnPressEnd;
    public onDoubleTapped OnDoubleTapped;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; with several instances the last one awakened is kept,
    /// until any of them is destroyed.
    /// </summary>
    public static InputSwipeControl instance;
    
    public onTap2Fingers OnTap2Fingers;
    public onTap3Fingers OnTap3Fingers;
    #endregion
    
    void Awake()
    {
        instance = this;
    }
	
    void OnDestroy()
    {
        instance = null;
    }
    
    
    
    
	/// <summary>
	/// All nine private events feed the same OnTouch handler; the phase and finger id travel as
	/// arguments, so one method serves every finger.
	/// </summary>
	void OnEnable()
    {
        //内部使用
        OnTouchStart_0 += new onTouch(OnTouch);
        OnTouchStart_1 += new onTouch(OnTouch);
        OnTouchStart_2 += new onTouch(OnTouch);
        OnTouchMove_0 += new onTouch(OnTouch);
        OnTouchMove_1 += new onTouch(OnTouch);
        OnTouchMove_2 += new onTouch(OnTouch);
        OnTouchEnd_0 += new onTouch(OnTouch);
        OnTouchEnd_1 += new onTouch(OnTouch);
        OnTouchEnd_2 += new onTouch(OnTouch);
    }
    
	void OnDisable()
    {
        OnTouchStart_0 -= new onTouch(OnTouch);
        OnTouchStart_1 -= new onTouch(OnTouch);
        OnTouchStart_2 -= new onTouch(OnTouch);
        OnTouchMove_0 -= new onTouch(OnTouch);
        OnTouchMove_1 -= new onTouch(OnTouch);
        OnTouchMove_2 -= new onTouch(OnTouch);
        OnTouchEnd_0 -= new onTouch(OnTouch);
        OnTouchEnd_1 -= new onTouch(OnTouch);
        OnTouchEnd_2 -= new onTouch(OnTouch);
    }
    
	
	private event onTouch OnTouchStart_0;
    private event onTouch OnTouchStart_1;
    private event onTouch OnTouchStart_2;
    private event onTouch OnTouchMove_0;
    private event onTouch OnTouchMove_1;
    private event onTouch OnTouchMove_2;
    private event onTouch OnTouchEnd_0;
    private event onTouch OnTouchEnd_1;
    private event onTouch OnTouchEnd_2;
	

    #region MemberVar

    private ControlDirection eSwipeDirection;

	//방향 찾기 변수
    private float fInitialX;
    private float fInitialY;
    private float fFinalX;
    private float fFinalY;
    /// <summary>
    /// Minimum drag length in screen pixels: a drag of (9, 12) has length 15 and still yields no
    /// direction.
    /// </summary>
    private float fSensitivity = 15.0f;
    /// <summary>
    /// Press state: 0 is idle, 1 is pressed and still looking for a direction, 2 means a direction
    /// was found and the state resets this frame.
    /// </summary>
    private int iTouchStateFlag;

	private float inputX;
	private float inputY;
	private float slope;
    private float fDistance;
    
    private Vector2[] _touchDt = new Vector2[3];
    /// <summary>
    /// Time.time of the previous left-button press. It starts at 0, so a first press within 0.2
    /// seconds of play already counts as a double tap.
    /// </summary>
    private float _doubleTapTime;

	// UI Block 
    private Camera m_UICamera;
    #endregion MemberVar

    #region Constant
    /// <summary>
    /// Splits horizontal from vertical swipes: a slope above 0.75, a drag within about 41 degrees
    /// of vertical, reads as up or down.
    /// </summary>
    private float m_TouchSlopeRange = 0.75f;    
    #endregion Constant

	//실행
	// Use this for initialization
	void Start () 
	{
		fInitialX = 0.0f;
		fInitialY = 0.0f;
		fFinalX = 0.0f;
		fFinalY = 0.0f;
		inputX = 0.0f;
		inputY = 0.0f;

		iTouchStateFlag = 0;
		eSwipeDirection = ControlDirection.Null;
		
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        // Touch Event
        {
            // Handle native touch events
            int count = Input.touchCount;
            // With no touches the whole Update returns, so on these platforms the double-tap and
            // swipe code below runs only in frames that have a touch.
            if (count == 0) return;
            for (int i = 0; i < count; i++)
            {
                Touch touch = Input.GetTouch(i);
                int id = touch.fingerId;
                // Fingers with ids outside the three slots of _touchDt are ignored, which also
                // keeps the array index valid.
                if (id < 0 || id >= _touchDt.Length) continue;
                Vector2 pos = touch.position;

                float x = pos.x;
                float y = pos.y;

                float dx, dy;
                if (touch.phase == TouchPhase.Began)
                {
                    _touchDt[id] = touch.position;
                    dx = dy = 0;
                    switch (id)
                    {
                        case 0:
                            if (OnTouchStart_0 != null) OnTouchStart_0(ETouch.Begin, id, x, y, dx, dy);
                            break;
                        case 1:
                            if (OnTouchStart_1 != null) OnTouchStart_1(ETouch.Begin, id, x, y, dx, dy);
                            break;
                        case 2:
                            if (OnTouchStart_2 != null) OnTouchStart_2(ETouch.Begin, id, x, y, dx, dy);
                            break;
                        default:
                            break;
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    // dx and dy are the total offset from where the finger began: a finger that
                    // began at (100, 200) and is now at (130, 190) reports dx 30 and dy -10.
                    dx = pos.x - _touchDt[id].x;
                    dy = pos.y - _touchDt[id].y;
                    switch (id)
                    {
                        case 0:
                            if (OnTouchMove_0 != null) OnTouchMove_0(ETouch.Move, id, x, y, dx, dy);
                            break;
                        case 1:
                            if (OnTouchMove_1 != null) OnTouchMove_1(ETouch.Move, id, x, y, dx, dy);
                            break;
                        case 2:
                            if (OnTouchMove_2 != null) OnTouchMove_2(ETouch.Move, id, x, y, dx, dy);
                            break;
                        default:
                            break;
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    dx = pos.x - _touchDt[id].x;
                    dy = pos.y - _touchDt[id].y;
                    switch (id)
                    {
                        case 0:
                            if (OnTouchEnd_0 != null) OnTouchEnd_0(ETouch.End, id, x, y, dx, dy);
                            break;
                        case 1:
                            if (OnTouchEnd_1 != null) OnTouchEnd_1(ETouch.End, id, x, y, dx, dy);
                            break;
                        case 2:
                            if (OnTouchEnd_2 != null) OnTouchEnd_2(ETouch.End, id, x, y, dx, dy);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        else
        {
            // Both flags are locals that start false every frame, so the check below passes only
            // when the left and right buttons go down in the same frame.
            bool bTemp = false;
            bool bTemp2 = false;
            
            if(Input.GetMouseButtonDown(0))
            {
                bTemp = true;
            }
            else if(Input.GetMouseButtonUp(0))
            {
                bTemp = false;
            }
            
            if(Input.GetMouseButtonDown(1))
            {
                bTemp2 = true;
            }
            else if(Input.GetMouseButtonUp(1))
            {
                bTemp2 = false;
            }
            
            if(bTemp == true && bTemp2 == true)
            {
                if(null != OnTap2Fingers) OnTap2Fingers(Input.mousePosition.x, Input.mousePosition.y, 0, 0);
            }
        }
        // double tap 
        bool IsDoubleTapped = false;
        // Runs on every platform. A press 0.15 seconds after the previous one is a double tap, and
        // each press restarts the window, so three quick presses give two double taps.
        if (Input.GetMouseButtonDown(0))
        {
            if (Time.time < _doubleTapTime + 0.2f)
                IsDoubleTapped = true;
            _doubleTapTime = Time.time;
        }

        if (IsDoubleTapped && OnDoubleTapped != null)
        {
            OnDoubleTapped();
        }

		// 방향전환 : Drag 시점일 때
		if( iTouchStateFlag == 0 && Input.GetMouseButtonDown(0) )
		{
			// Records the drag origin. The block below runs in this same frame, so OnPressing also
			// fires on the press frame, where the zero-length drag gives no direction.
			fInitialX = Input.mousePosition.x;
			fInitialY = Input.mousePosition.y;

			// 처음 터치한 곳을 초기화 한다. 
			eSwipeDirection = ControlDirection.Null;
			iTouchStateFlag = 1;
            
            {
                if (OnPressStart != null) OnPressStart();
            }
		}
		
		// 방향전환 : Drag 진행 중
		if( iTouchStateFlag == 1 )
		{
            // 현재 터치한 곳을 전달하고 방향을 구할 준비가 되었는 지 확인한다.
			fFinalX = Input.mousePosition.x;
			fFinalY = Input.mousePosition.y;
	        // Recomputed every frame from the fixed origin to the current pointer, so the drag
	        // length grows until it passes fSensitivity.
	        eSwipeDirection = swipeDirection();

			// 회피 방향을 구했으면 아래 루틴을 실행하고 아니면 진행 중이라는 호출을 쓴다.  
			if( eSwipeDirection != ControlDirection.Null ){
				// Setting 2 makes the block below reset to idle in this same frame; another swipe
				// then needs a fresh press.
				iTouchStateFlag = 2;
			}else{
                if (OnPressing != null) OnPressing();
			}
		}
        
        // 방향전환 : Drag 종료 시점
		if( iTouchStateFlag == 2 || Input.GetMouseButtonUp(0) )
		{
			// 초기화 
			iTouchStateFlag = 0;
            {
                // OnPressEnd fires when a direction is found and again on release, so one swipe
                // can call it twice; a release while idle also calls it.
                if (OnPressEnd != null) OnPressEnd();
			}
		}
    }
    /// <summary>
    /// Only the Begin phase acts: when a finger lands and the live touch count is 2 or 3, the
    /// matching tap callback gets that finger's position. Every finger that begins checks the
    /// count, so two fingers landing together can fire OnTap2Fingers twice.
    /// </summary>
    private void OnTouch(ETouch type, int id, float x, float y, float dx, float dy)
    {
        switch (type)
        {
            case ETouch.Begin:
                if (Input.touchCount ==2)
                {
                    if (OnTap2Fingers != null) OnTap2Fingers(x, y, dx, dy);
                }
                else if (Input.touchCount == 3)
                {
                    if (OnTap3Fingers != null) OnTap3Fingers(x, y, dx, dy);
                }
                break;

            case ETouch.Move:
                break;

            case ETouch.End:
                break;
        }
    }

    #region GetSwipeAngle


    /// <summary>
    /// 스와이프 방향을 구한다. 
    /// </summary>
    private ControlDirection swipeDirection()
    {
		// UI 블럭 처리 : UI Camera를 찾아서 멀티터지를 스와이프로 처리하지 않도록 방어 코드 추가 
        if (InGameManager.instance != null && iTouchStateFlag != 0)
        {
            // The UI camera is looked up by scene names once and then cached; if it is not found,
            // the lookup repeats on later calls and the UI check is skipped.
            if (m_UICamera == null)
            {
                GameObject objUIRoot = GameObject.Find("UI Root");
                if (objUIRoot != null)
                {
                    Transform trUICamera = objUIRoot.transform.FindChild("Camera");
                    if (trUICamera != null)
                    {
                        m_UICamera = trUICamera.gameObject.GetComponent<Camera>();
                    }
                }
            }

            if (m_UICamera != null)
            {
                // Rays from the drag origin and from the current point are cast within 100 units
                // against the UI layer; when both hit, the drag gets no direction.
                Ray rayInit = m_UICamera.ScreenPointToRay(new Vector2(fInitialX, fInitialY));
                bool blInitHit = Physics.Raycast(rayInit, 100.0f, 1 << LayerMask.NameToLayer("UI"));
                Ray rayFinal = m_UICamera.ScreenPointToRay(new Vector2(fFinalX, fFinalY));
                bool blFinalHit = Physics.Raycast(rayFinal, 100.0f, 1 << LayerMask.NameToLayer("UI"));
                if (blInitHit && blFinalHit)
                {
                    return ControlDirection.Null;
                }
            }
        }

        //각으로 좌우를 확인한다. x축 확인 
		Vector2 v2Vertical = new Vector2( fInitialX - fInitialX, fFinalY - fInitialY );
       //각으로 상하좌우를 확인한다. x축에서 초기 y좌표를 향하는 벡터값과 x축과  y'를 y축으로 가지는 축에서 최초 터치한 점을 향하는 최종 벡터값의 사이 각을 계산한다. 
		Vector2 v2Input = new	Vector2( fFinalX - fInitialX, fFinalY - fInitialY );

		// The first vector above keeps only the vertical part (0, dy). The dot product of the
		// normalized vectors is |dy| divided by the drag length, or 0 when dy is 0.
		inputX = fFinalX - fInitialX;
		inputY = fFinalY - fInitialY;

		//각으로 상하좌우를 확인한다. 사이 각을 계산한다. value는 0 ~ 1 
		slope = Vector2.Dot( v2Vertical.normalized, v2Input.normalized );

		Vector2 v2Drag = new Vector2( fInitialX, fInitialY );
		Vector2 v2Last = new Vector2( fFinalX, fFinalY );
		// Example: a drag of (30, 10) has length about 31.6, which passes 15, and a slope of 10 /
		// 31.6, about 0.32, so it lands in the horizontal cases below.
		fDistance = Mathf.Abs( Vector2.Distance( v2Drag, v2Last ) );

		if( fDistance <= fSensitivity ){
			return ControlDirection.Null;
		}
		
		//각으로 상하좌우를 확인한다. 사이 각을 계산한다. value는 0 ~ 1 
 		if( inputX > 0 && inputY >= 0 && slope <= m_TouchSlopeRange && slope >= 0){
			return ControlDirection.Right;
		}

		if( inputX > 0 && inputY <= 0 && slope <= m_TouchSlopeRange && slope >= 0){
			return ControlDirection.Right;
		}

		if( inputX < 0 && inputY >= 0 && slope <= m_TouchSlopeRange && slope >= 0){
			return ControlDirection.Left;
		}

		if( inputX < 0 && inputY <= 0 && slope <= m_TouchSlopeRange && slope >= 0){
			return ControlDirection.Left;
		}

		// A slope above 0.75 means mostly vertical: a drag of (10, 30) gives 30 / 31.6, about
		// 0.95. A positive inputY makes it Jump, a negative one makes it Slide.
		if( inputX >= 0 && inputY > 0 && slope > m_TouchSlopeRange){
			return ControlDirection.Jump;
		}

		if( inputX <= 0 && inputY > 0 && slope > m_TouchSlopeRange){
			return ControlDirection.Jump;
		}

		if( inputX >= 0 && inputY < 0 && slope > m_TouchSlopeRange){
			return ControlDirection.Slide;
		}
		
		if( inputX <= 0 && inputY < 0 && slope > m_TouchSlopeRange){
			return ControlDirection.Slide;
		}
		
		return ControlDirection.Null;
    }
    #endregion GetSwipeAngle

    /// <summary>
    /// 스와이프 방향을 호출한다. 
    /// </summary>
	public InputSwipeControl.ControlDirection getSwipeDirection()
	{
		// Read-and-clear: the first call after a swipe returns it, and later calls return Null
		// until another swipe is found.
		if( eSwipeDirection != ControlDirection.Null ){
			ControlDirection direction = eSwipeDirection;
			eSwipeDirection = ControlDirection.Null;
			return direction;
		}
		return ControlDirection.Null;
	}
}
