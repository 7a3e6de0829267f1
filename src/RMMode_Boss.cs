/*
 * Runs a boss fight on a separate map slot. Moving to a slot above 0 spawns the boss after a delay
 * and sets a close camera. Returning to slot 0 restores the chase camera and ends the mode.
 * onFinishMode sends the player back to slot 0 win or lose, and records a mission check on a loss.
 */
using UnityEngine;
using System.Collections;

public class RMMode_Boss : RMMode
{
    public RMMode_Boss()
    {
    }

    protected override void Start()
    { 
        base.Start();

        // Stops the player's dash and holds the game until the return to slot 0 sets bGameStart
        // again.
        InGameManager.instance.Player.SendMessage("onFinishDash");
        InGameManager.instance.bGameStart = false;
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    NPCController _bossPlayer = null;
    GameObject _bossGO = null;
    bool _finished = false;

    public override bool OnChangeMap(int mapTo)
    {
        base.OnChangeMap(mapTo);

        if (mapTo > 0)
        {
            _finished = false;
            // The boss is placed at z 130, 10 units ahead of where OnChangeMapFinish puts the
            // player, and gets its AI after 3 seconds.
            StartCoroutine(Spawn((eCharacterType)GameConnector.Instance.mStageInfo.boss_id, new Vector3(0f, 0f, 130f), 3f));
            InGameManager.instance.chaser_Disappear(0f);
        }
        else
        {
        }

        return true;
    }

    public override bool OnChangeMapFinish(int mapTo)
    {
        base.OnChangeMapFinish(mapTo);
        

        if (mapTo > 0)
        {
            InGameManager.instance.Player.setPosition(new Vector3(0f, 0f, 120f));

            CameraController.instance.target = InGameManager.instance.Player.CharactorPos;
            CameraController.instance.distance = 5f;
            CameraController.instance.width = 3f;
            CameraController.instance.height = 2.5f;
            CameraController.instance.angle_offset_y = -7f;
            CameraController.instance.followBehind = false;
        }
        else
        {
            CameraController.instance.target = InGameManager.instance.Player.CharactorCamTarget;
            CameraController.instance.distance = 11f;
            CameraController.instance.width = 0f;
            CameraController.instance.height = 3.5f;
            CameraController.instance.angle_offset_y = 0f;
            CameraController.instance.followBehind = true;

            InGameManager.instance.bGameStart = true;
            // Clearing GameMode ends this mode once the player is back on map 0; the boss is removed.
            InGameManager.instance.GameMode = null;
            Destroy(_bossGO);
        }

        return true;
    }

    IEnumerator Spawn(eCharacterType charType, Vector3 pos, float delayed)
    {
        // The object appears at once, but _bossPlayer is assigned only after the delay, so
        // canControl returns false until then.
        _bossGO = Instantiate(ResourceLoader.Instance.LoadObjectFromResources("ETC/NPC")) as GameObject;
        _bossGO.transform.position = pos;
        _bossGO.name = "NPC";
        _bossGO.SetActive(true);

        yield return new WaitForSeconds(delayed);

        _bossPlayer = _bossGO.GetComponent<NPCController>();
        // A mission run's boss is the first rival's (InGameManager.startBossMode): its AI level follows that rival.
        _bossPlayer.SetMissionUserInfo(GameConnector.Instance.MissionRunUserInfo.NPC1);
        _bossPlayer.Spawn("NPC", (int)charType, pos, AutoCotrol.AIType.Boss, false, 0f);

        // One frame passes after Spawn before the player and boss target each other.
        yield return null;

        InGameManager.instance.Player.AttackTarget = _bossPlayer;
        _bossPlayer.AttackTarget = InGameManager.instance.Player;
    }

    /// <summary>
    /// True only when the boss's AI is an AutoControl_Boss that reports ReadyToControl.
    /// </summary>
    public bool canControl()
    {
        if (_bossPlayer != null)
        {
            AutoControl_Boss boss_ai = _bossPlayer.AI as AutoControl_Boss;
            if (boss_ai != null)
            {
                return boss_ai.ReadyToControl;
            }
        }
        return false;
    }

    public override bool onFinishMode(bool isSuccess)
    {
        // One end per fight: the boss's attacks may still be judged while the run changes back.
        if (_finished)
        {
            return true;
        }
        _finished = true;
        Debug.Log("*** BOSS MODE FINISHED : " + isSuccess);
        if (isSuccess)
        {
            // No revival in a mission run: the beaten player goes back to the track as well.
            RMMapManager.instance.changeMap(1, 0);
        }
        else
        {
            InGameManager.instance.checkMission(eMissionType.MissionType2, 0, 0);
            RMMapManager.instance.changeMap(1, 0);
        }

        return true;
    }

    public override void OnRevival()
    {
        base.OnRevival();

        InGameManager.instance.Player.setPosition(new Vector3(0f, 0f, 120f));
        // Puts the boss back at z 90, 30 units behind the player, with the stage's boss id;
        // _bossPlayer must already be set by Spawn.
        _bossPlayer.Spawn("NPC", GameConnector.Instance.mStageInfo.boss_id, new Vector3(0f, 0f, 90f), AutoCotrol.AIType.Boss, false, 0f);
        _bossPlayer.animator.Run();
    }
}
