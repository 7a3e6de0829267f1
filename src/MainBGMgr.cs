/*
 * Runs a three-character stage where each of three slots rides a shared spline and holds one
 * costume model. A press turns the whole group left or right by a third of the spline, and the
 * name, star and order labels follow whichever slot faces the front. gogogo starts a move: it
 * counts the press, starts the run animations, sets the facing rotations and NowCenterDir, and
 * sets isGo. Update then advances all three splines until the stop point for that count and calls
 * EndRun. EndRun returns the characters to idle facing 180 degrees, refreshes the labels and lets
 * the next press through 0.1 seconds later. ChangeMainCharacter swaps a slot's model; it runs at
 * startup and is public for other callers through the static instance.
 */
using UnityEngine; 
using System.Collections; 

public class MainBGMgr : MonoBehaviour
{
    /// <summary>
    /// Stop points, in spline passedTime, for one and two thirds of a turn; a full lap stops
    /// instead at the 0.99 written in Update.
    /// </summary>
    const float FirstPassedTime = 0.333f;
    const float SecondPassedTime = 0.666f;
    const float LastPassedTime = 0.995f;
    
    /// <summary>
    /// The three splines are always moved together by the same amount, and LeftArea's passedTime
    /// alone decides when a move stops.
    /// </summary>
    public SplineAnimator LeftArea;
    public SplineAnimator CenterArea;
    public SplineAnimator RightArea;

    /// <summary>
    /// The TweenRotation on each area's child named Character; the model is parented under it and
    /// named LeftCharacter, CenterCharacter or RightCharacter, names that EndRun and gogogo look
    /// up.
    /// </summary>
    TweenRotation LeftAreaCharacter;
    TweenRotation CenterAreaCharacter;
    TweenRotation RightAreaCharacter;

    /// <summary>
    /// Spline progress per second; at 0.35, a one-third step of 0.333 takes about 0.95 seconds and
    /// a lap to 0.99 about 2.8 seconds.
    /// </summary>
    float Speed = 0.35f;
    /// <summary>
    /// Set by gogogo: true makes Update raise passedTime, false lowers it.
    /// </summary>
    bool isLeftDirection = true;
    /// <summary>
    /// True while Update is moving the splines; set last in gogogo and cleared by EndRun.
    /// </summary>
    bool isGo = false;

    /// <summary>
    /// Which slot's character faces the front; set in gogogo and read by ChangeCharacterInfo to map
    /// characters onto the labels.
    /// </summary>
    public CenterState NowCenterDir = CenterState.Center;

    /// <summary>
    /// Assigned in Awake and again in OnEnable; an instance whose Awake returns early never assigns
    /// itself here.
    /// </summary>
    public static MainBGMgr instance = null;

    /// <summary>
    /// Net count of presses: minus one per left, plus one per right, and back to 0 when a full lap
    /// ends. C# keeps the sign in the remainder, so modulo 3 gives -2 to 2, and that picks both the
    /// facing targets and the stop point.
    /// </summary>
    int CountCheck = 0;
    
    /// <summary>
    /// True from a gogogo call until 0.1 seconds after EndRun; while true, further gogogo calls are
    /// ignored.
    /// </summary>
    public bool isMove = false;
    /// <summary>
    /// Costume ids of the three slots; they are also used as indices into SceneMgr.Models.
    /// </summary>
    public int LeftCharacterIdx = 0;
    public int CenterCharacterIdx = 0;
    public int RightCharacterIdx = 0;

    /// <summary>
    /// Each star array needs at least five sprites, because SetChatacterInfo writes indices 0 to 4.
    /// </summary>
    public UILabel LeftCharNameLbl;
    public UISprite[] LeftCharStar;
    public UILabel LeftNubmerLbl;

    public UILabel CenterCharNameLbl;
    public UISprite[] CenterCharStar;
    public UILabel CenterNubmerLbl;
    
    public UILabel RightCharNameLbl;
    public UISprite[] RightCharStar;
    public UILabel RightNubmerLbl;
   

    void Awake()
    {
        // In the Member3D scene, setup goes ahead only when SceneMgr's isInGameMemeber flag is
        // set, and it clears that flag, so a later Awake sees it false. Any other instance returns
        // with no instance, slots or models.
        if (SingleObject<SceneMgr>.instance.CurrentScene.Equals(eScene.Member3D) || Application.loadedLevelName.Equals("Member3D"))
        {
            if (SingleObject<SceneMgr>.instance.isInGameMemeber == false)
                return;
            else
                SingleObject<SceneMgr>.instance.isInGameMemeber = false;  
        }
        instance = this;

        // Each area must have a child named Character that carries a TweenRotation.
        LeftAreaCharacter = LeftArea.transform.Find("Character").gameObject.GetComponent<TweenRotation>();
        CenterAreaCharacter = CenterArea.transform.Find("Character").gameObject.GetComponent<TweenRotation>();
        RightAreaCharacter = RightArea.transform.Find("Character").gameObject.GetComponent<TweenRotation>();
        

        // Deck entries 0, 1 and 2 fill the center, left and right slots, so the deck list needs at
        // least three entries; this is why ChangeCharacterInfo gives the center character number
        // 1.
        CenterCharacterIdx = UserData.instance.UserInfo.user.user_deck_list[0].costume_id;
        LeftCharacterIdx = UserData.instance.UserInfo.user.user_deck_list[1].costume_id;
        RightCharacterIdx = UserData.instance.UserInfo.user.user_deck_list[2].costume_id;

        ChangeMainCharacter(CenterState.Center, CenterCharacterIdx);
        ChangeMainCharacter(CenterState.Right, RightCharacterIdx);
       	ChangeMainCharacter(CenterState.Left, LeftCharacterIdx);

    }
    void OnEnable()
    {
        // A copy whose Awake skipped setup has no characters to show and is not the stage.
        if (LeftAreaCharacter == null)
            return;
        // The stage on screen is the one the lobby and the member screen change.
        instance = this;
			// Right after Awake the slots already hold these ids, so these calls only refresh the
			// labels; on later enables they rebuild any slot whose index field no longer matches
			// its model's stored id.
			ChangeMainCharacter(CenterState.Center, CenterCharacterIdx);
		ChangeMainCharacter(CenterState.Right, RightCharacterIdx);
		ChangeMainCharacter(CenterState.Left, LeftCharacterIdx);
    }


    void Start()
    {
    }

    public void FadeIn()
    {

    }

    /// <summary>
    /// Shows costume idx in slot dir. If the slot already holds that id, only the labels are
    /// refreshed. Otherwise the old model is destroyed and a copy of SceneMgr.Models[idx] is placed
    /// under the slot's Character transform with identity scale, position and rotation. The id is
    /// then stored both here and in the slot's MakeCharacter, and the layers are set to Default.
    /// idx must be a valid index into Models.
    /// </summary>
    public void ChangeMainCharacter(CenterState dir, int idx)
    {
        // A missing model is reported to the server and the current model is kept.
        if (SingleObject<SceneMgr>.instance.Models[idx] == null)
        {
            NetManager.Instance.netproto.LoadingBugReq();
            return;
        }

        switch (dir)
        {
            case CenterState.Left:
                if (LeftAreaCharacter.transform.Find("LeftCharacter") != null) 
				{
                    if (LeftAreaCharacter.GetComponent<MakeCharacter>().CurChracterIdx.Equals(idx) == true)
				    {
					    ChangeCharacterInfo();
					    return;
				    }

                    Destroy(LeftAreaCharacter.transform.Find("LeftCharacter").gameObject);
				}
                
                GameObject _leftObj = null;
                // The copy sits under the slot, so it rides the slot's spline and turns with its
                // TweenRotation.
                _leftObj = Instantiate(SingleObject<SceneMgr>.instance.Models[idx]) as GameObject;
                _leftObj.transform.parent = LeftAreaCharacter.transform;
                _leftObj.transform.localScale = new Vector3(1f, 1f, 1f);
                _leftObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                _leftObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                // EndRun and gogogo find the model by this exact name.
                _leftObj.name = "LeftCharacter";

                // Both records change together: the early-return check above reads MakeCharacter's
                // id, while ChangeCharacterInfo reads this field.
                LeftCharacterIdx = idx;
                LeftAreaCharacter.GetComponent<MakeCharacter>().CurChracterIdx = idx;
                LeftAreaCharacter.GetComponent<MakeCharacter>().SetNameColor();
                ChangeCharacterInfo();
                // Applied from the slot transform downward, so the new model is put on the Default
                // layer.
                InfinityMgr.ChangeLayersRecursively(LeftAreaCharacter.transform, "Default");
                break;
            // Same steps as the left slot, for the CenterCharacter child.
            case CenterState.Center:
                if (CenterAreaCharacter.transform.Find("CenterCharacter") != null)
                {
                    if (CenterAreaCharacter.GetComponent<MakeCharacter>().CurChracterIdx.Equals(idx) == true)
                    {
                        ChangeCharacterInfo();
                        return;
                    }

                    Destroy(CenterAreaCharacter.transform.Find("CenterCharacter").gameObject);
				}

                GameObject _centerObj = null;
                _centerObj = Instantiate(SingleObject<SceneMgr>.instance.Models[idx]) as GameObject;
                _centerObj.transform.parent = CenterAreaCharacter.transform;
                _centerObj.transform.localScale = new Vector3(1f, 1f, 1f);
                _centerObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                _centerObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                _centerObj.name = "CenterCharacter";

                CenterCharacterIdx = idx;
                CenterAreaCharacter.GetComponent<MakeCharacter>().CurChracterIdx = idx;
                CenterAreaCharacter.GetComponent<MakeCharacter>().SetNameColor();
                ChangeCharacterInfo();
                InfinityMgr.ChangeLayersRecursively(CenterAreaCharacter.transform, "Default");
                break;
            // Same steps as the left slot, for the RightCharacter child.
            case CenterState.Right:
                if (RightAreaCharacter.transform.Find("RightCharacter") != null)
                {
                    if (RightAreaCharacter.GetComponent<MakeCharacter>().CurChracterIdx.Equals(idx) == true)
                    {
                        ChangeCharacterInfo();
                        return;
                    }

                    Destroy(RightAreaCharacter.transform.Find("RightCharacter").gameObject);
				}

                GameObject _rightObj = null;
                _rightObj = Instantiate(SingleObject<SceneMgr>.instance.Models[idx]) as GameObject;
                _rightObj.transform.parent = RightAreaCharacter.transform;
                _rightObj.transform.localScale = new Vector3(1f, 1f, 1f);
                _rightObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                _rightObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                _rightObj.name = "RightCharacter";

                RightCharacterIdx = idx;
                RightAreaCharacter.GetComponent<MakeCharacter>().CurChracterIdx = idx;
                RightAreaCharacter.GetComponent<MakeCharacter>().SetNameColor();
                ChangeCharacterInfo();
                InfinityMgr.ChangeLayersRecursively(RightAreaCharacter.transform, "Default");
                break;
        }
    }

    /// <summary>
    /// Moves all three splines each frame while isGo, and CountCheck modulo 3 picks where the group
    /// stops. From rest, one left press makes CountCheck -1: passedTime rises from 0 and case -1
    /// stops it at 0.333. A second left press gives -2 and stops at 0.666. A third gives 0, the
    /// default case, which waits for 0.99, snaps every spline back to 0 and clears CountCheck.
    /// </summary>
    void Update()
    {
        if (isGo)
        {
            // Taken before the lap reset below, so a reset in this frame does not change which
            // case runs.
            int _countCheck = CountCheck % 3; 

            if (isLeftDirection)
            {
                LeftArea.passedTime += Speed * Time.deltaTime;
                CenterArea.passedTime += Speed * Time.deltaTime;
                RightArea.passedTime += Speed * Time.deltaTime;

                // A full lap ends the run whatever the count: passedTime wraps to 0 and CountCheck
                // starts over.
                if (LeftArea.passedTime >= 0.99f)
                {
                    LeftArea.passedTime = 0f;
                    CenterArea.passedTime = 0f;
                    RightArea.passedTime = 0f;
                    CountCheck = 0;
                    EndRun();
                }
               
                // Case 1 here: after two right steps passedTime sits at -0.666 with count 2, a
                // left press gives 1, and the rise stops at -0.333.
                switch (_countCheck)
                {
                    case 1:
                        if (LeftArea.passedTime >= -FirstPassedTime)
                            EndRun();
                        break;
                    case -1:
                        if (LeftArea.passedTime >= FirstPassedTime)
                            EndRun();
                        break;
                    case 2:
                        if (LeftArea.passedTime <= -SecondPassedTime)
                            EndRun();
                        break;
                    case -2:
                        if (LeftArea.passedTime >= SecondPassedTime)
                            EndRun();
                        break;
                    default:
                        // Count back to 0: a positive passedTime means a leftward lap that ends at
                        // 0.99; otherwise the group is coming back from a right step at -0.333 and
                        // stops within 0.01 of 0.
                        if (LeftArea.passedTime > 0f)
                        {
                            if (LeftArea.passedTime >= 0.99f)
                            {
                                LeftArea.passedTime = 0f;
                                CenterArea.passedTime = 0f;
                                RightArea.passedTime = 0f;
                                CountCheck = 0;
                                EndRun();
                            }
                        }
                        else
                        {
                            if (LeftArea.passedTime >= -0.01f)
                            {
                                LeftArea.passedTime = 0f;
                                CenterArea.passedTime = 0f;
                                RightArea.passedTime = 0f;
                                CountCheck = 0;
                                EndRun();
                            }
                        }
                        break;

                }
                
            }
            else
            {
                // Rightward moves mirror the above with passedTime falling: counts 1 and 2 stop at
                // -0.333 and -0.666, and a third right press (count 0) runs to -0.99 and wraps to
                // 0.
                LeftArea.passedTime -= Speed * Time.deltaTime;
                CenterArea.passedTime -= Speed * Time.deltaTime;
                RightArea.passedTime -= Speed * Time.deltaTime;

                if (LeftArea.passedTime <= -0.99f)
                {
                    LeftArea.passedTime = 0f;
                    CenterArea.passedTime = 0f;
                    RightArea.passedTime = 0f;
                    CountCheck = 0;
                    EndRun();
                }

                switch (_countCheck)
                {
                    case 1:
                        if (LeftArea.passedTime <= -FirstPassedTime)
                            EndRun();
                        break;
                    // Case -1 here: after two left steps passedTime sits at 0.666 with count -2, a
                    // right press gives -1, and the fall stops at 0.333.
                    case -1:
                        if (LeftArea.passedTime <= FirstPassedTime)
                            EndRun();
                        break;
                    case 2:
                        if (LeftArea.passedTime <= -SecondPassedTime)
                            EndRun();
                        break;
                    case -2:
                        if (LeftArea.passedTime <= SecondPassedTime)
                            EndRun();
                        break;
                    default:
                        // Count back to 0 from a left step: passedTime falls from 0.333 and stops
                        // within 0.01 of 0; if it is already negative, this is a rightward lap
                        // ending at -0.99.
                        if (LeftArea.passedTime > 0f)
                        {
                            if (LeftArea.passedTime <= 0.01f)
                            {
                                LeftArea.passedTime = 0f;
                                CenterArea.passedTime = 0f;
                                RightArea.passedTime = 0f;
                                CountCheck = 0;
                                EndRun();
                            }
                        }
                        else
                        {

                            if (LeftArea.passedTime <= -0.99f)
                            {
                                LeftArea.passedTime = 0f;
                                CenterArea.passedTime = 0f;
                                RightArea.passedTime = 0f;
                                CountCheck = 0;
                                EndRun();
                            }
                        }
                        break;

                }
            }
        }
    }

    /// <summary>
    /// Stops the move and returns the group to idle facing 180 degrees. Each tween's from.y is
    /// first set to the current y angle, so the turn starts where the run left the character.
    /// isMove stays true until FinishMove clears it 0.1 seconds later, so presses in that time are
    /// dropped. All three models must be present under their names.
    /// </summary>
    public void EndRun()
    {
        isGo = false;

        LeftAreaCharacter.transform.Find("LeftCharacter").GetComponent<Animator>().SetBool("Run", false);
        LeftAreaCharacter.transform.Find("LeftCharacter").GetComponent<Animator>().CrossFade("Idle", 0.1f);
        CenterAreaCharacter.transform.Find("CenterCharacter").GetComponent<Animator>().SetBool("Run", false);
        CenterAreaCharacter.transform.Find("CenterCharacter").GetComponent<Animator>().CrossFade("Idle", 0.1f);
        RightAreaCharacter.transform.Find("RightCharacter").GetComponent<Animator>().SetBool("Run", false);
        RightAreaCharacter.transform.Find("RightCharacter").GetComponent<Animator>().CrossFade("Idle", 0.1f);

        LeftAreaCharacter.from.y = LeftAreaCharacter.transform.eulerAngles.y;
        CenterAreaCharacter.from.y = CenterAreaCharacter.transform.eulerAngles.y;
        RightAreaCharacter.from.y = RightAreaCharacter.transform.eulerAngles.y;

        MoveSplineObj(LeftAreaCharacter, 180);
        MoveSplineObj(CenterAreaCharacter, 180);
        MoveSplineObj(RightAreaCharacter, 180);

    

        StartCoroutine(FinishMove());
             

        ChangeCharacterInfo();
    }

    /// <summary>
    /// Fills the left, center and right labels from whichever characters stand there for
    /// NowCenterDir. The number follows the character, not the position: the center-slot character
    /// (deck entry 0) always shows 1, the left-slot one 2 and the right-slot one 3. With
    /// NowCenterDir Left, for example, the center label shows LeftCharacterIdx with number 2.
    /// </summary>
    public void ChangeCharacterInfo()
    {
        switch(NowCenterDir)
        {
            case CenterState.Left:
                SetChatacterInfo(RightCharacterIdx, LeftCharNameLbl, LeftCharStar);
                SetChatacterInfo(LeftCharacterIdx, CenterCharNameLbl, CenterCharStar);
                SetChatacterInfo(CenterCharacterIdx, RightCharNameLbl, RightCharStar);

                LeftNubmerLbl.text = "3";
                CenterNubmerLbl.text = "2";
                RightNubmerLbl.text = "1";

                break;
            case CenterState.Center:
                SetChatacterInfo(LeftCharacterIdx, LeftCharNameLbl, LeftCharStar);
                SetChatacterInfo(CenterCharacterIdx, CenterCharNameLbl, CenterCharStar);
                SetChatacterInfo(RightCharacterIdx, RightCharNameLbl, RightCharStar);

                LeftNubmerLbl.text = "2";
                CenterNubmerLbl.text = "1";
                RightNubmerLbl.text = "3";

                break;
            case CenterState.Right:
                SetChatacterInfo(CenterCharacterIdx, LeftCharNameLbl, LeftCharStar);
                SetChatacterInfo(RightCharacterIdx, CenterCharNameLbl, CenterCharStar);
                SetChatacterInfo(LeftCharacterIdx, RightCharNameLbl, RightCharStar);

                LeftNubmerLbl.text = "1";
                CenterNubmerLbl.text = "3";
                RightNubmerLbl.text = "2";
                break;
        }
    }

    /// <summary>
    /// Writes the costume name and lights the first star_grade of five stars. Grade 3 turns on
    /// stars 0 to 2 and turns off 3 and 4; grade 0 or less turns all off, and above 5 turns all on.
    /// </summary>
    public void SetChatacterInfo(int dircharacteridx, UILabel lbl, UISprite[] star)
    {
        lbl.text = CharacterUtil.GetCostumeName(dircharacteridx);

        int _star = CharacterUtil.GetCostumeInfo(dircharacteridx).star_grade;
        for (int i = 0; i < 5; i++)
        {
            if (i < _star)
                star[i].enabled = true;
            else
                star[i].enabled = false;
        }
    }

    /// <summary>
    /// Waits 0.1 seconds, the same length as EndRun's idle cross-fade, then lets gogogo accept a
    /// new press.
    /// </summary>
    IEnumerator FinishMove()
    {
        yield return new WaitForSeconds(0.1f);
        isMove = false;
    }

    /// <summary>
    /// Starts a step of the group: leftward with passedTime rising when isLeft, rightward
    /// otherwise. It is ignored while a move or its 0.1-second settle is in progress.
    /// </summary>
    public void gogogo(bool isLeft)
    {
        if (isMove)
            return;

        isMove = true;

        isLeftDirection = isLeft;

        // Left presses lower the count and right presses raise it, so the sign shows which side
        // the group has stepped to since the last full lap.
        if (isLeft)
            CountCheck -= 1;
        else
            CountCheck += 1;
        
        LeftAreaCharacter.transform.Find("LeftCharacter").GetComponent<Animator>().SetBool("Run", true);
        LeftAreaCharacter.transform.Find("LeftCharacter").GetComponent<Animator>().CrossFade("Run", 0.1f);
        CenterAreaCharacter.transform.Find("CenterCharacter").GetComponent<Animator>().SetBool("Run", true);
        CenterAreaCharacter.transform.Find("CenterCharacter").GetComponent<Animator>().CrossFade("Run", 0.1f);
        RightAreaCharacter.transform.Find("RightCharacter").GetComponent<Animator>().SetBool("Run", true);
        RightAreaCharacter.transform.Find("RightCharacter").GetComponent<Animator>().CrossFade("Run", 0.1f);
       

        // The new remainder sets each character's run facing and the front slot. From rest, left
        // presses give -1, -2, 0 with fronts Left, Right, Center; right presses give 1, 2, 0 with
        // fronts Right, Left, Center.
        int _countCheck = CountCheck % 3;

        switch (_countCheck)
        {
            case -1: // CenterState.Left
                if (isLeftDirection)
                {
                    MoveSplineObj(LeftAreaCharacter, 160);
                    MoveSplineObj(CenterAreaCharacter, 20);
                    MoveSplineObj(RightAreaCharacter, -60);
                }
                else
                {
                    MoveSplineObj(LeftAreaCharacter, -150);
                    MoveSplineObj(CenterAreaCharacter, 110);
                    MoveSplineObj(RightAreaCharacter, -40);
                }
                NowCenterDir = CenterState.Left;
                break;
            case 1: // CenterState.Right
                if (isLeftDirection)
                {
                    MoveSplineObj(LeftAreaCharacter, 50);
                    MoveSplineObj(CenterAreaCharacter, -80);
                    MoveSplineObj(RightAreaCharacter, 150);
                }
                else
                {
                    MoveSplineObj(LeftAreaCharacter, 100);
                    MoveSplineObj(CenterAreaCharacter, -40);
                    MoveSplineObj(RightAreaCharacter, -150);
                }
                NowCenterDir = CenterState.Right;
                break;
            case 2:
                if (isLeftDirection)
                {
                    MoveSplineObj(LeftAreaCharacter, 20);
                    MoveSplineObj(CenterAreaCharacter, -60);
                    MoveSplineObj(RightAreaCharacter, 160);
                }
                else
                {
                    MoveSplineObj(LeftAreaCharacter, -150);
                    MoveSplineObj(CenterAreaCharacter, 100);
                    MoveSplineObj(RightAreaCharacter, -40);
                }
                NowCenterDir = CenterState.Left;
                break;
            case -2:
                if (isLeftDirection)
                {
                    MoveSplineObj(LeftAreaCharacter, 20);
                    MoveSplineObj(CenterAreaCharacter, -60);
                    MoveSplineObj(RightAreaCharacter, 160);
                }
                else
                {
                    MoveSplineObj(LeftAreaCharacter, -150);
                    MoveSplineObj(CenterAreaCharacter, 100);
                    MoveSplineObj(RightAreaCharacter, -40);
                }
                NowCenterDir = CenterState.Right;
                break; 
            default:
                if (isLeftDirection)
                {
                    MoveSplineObj(LeftAreaCharacter, -60);
                    MoveSplineObj(CenterAreaCharacter, 160);
                    MoveSplineObj(RightAreaCharacter, 20);
                }
                else
                {
                    MoveSplineObj(LeftAreaCharacter, -40);
                    MoveSplineObj(CenterAreaCharacter, -150);
                    MoveSplineObj(RightAreaCharacter, 100);
                }
                NowCenterDir = CenterState.Center;
                break;

        }
        
        

        // Set only after the targets and NowCenterDir are in place, so the next Update moves the
        // splines with them ready.
        isGo = true;
    }

    /// <summary>
    /// Restarts the tween from its from rotation and plays it toward y = val, leaving to.x and to.z
    /// as they were.
    /// </summary>
    public void MoveSplineObj(TweenRotation obj, int val)
    {
        obj.ResetToBeginning();
        obj.to.y = val;
        obj.PlayForward();
    }
}
