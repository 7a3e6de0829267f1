/*
 * Holds the in-game UI events as static delegate fields, each with its own delegate type, so any
 * code can attach handlers with += or raise an event by invoking the field.
 */
using UnityEngine;

public class InGameUIManager_EventHandlers
{
    public delegate void onStartGame();
    public delegate void onAttackNPC(GameObject go);
    public delegate void onAuto();
    public delegate void onBackJump();
    public delegate void onClickTest1();
    public delegate void onClickSkill();
    public delegate void onClickPause();
    public delegate void onClickResume();
    public delegate void onRevival();
    public delegate void onFinishDash();
    public delegate void onHPZero();
    public delegate void onTimeZero(bool isClear);
    public delegate void onDash();
    public delegate void onAttack();
    public delegate void onUseItem();
    public delegate void onInGameStart();

    /// <summary>
    /// Static fields live for the whole app domain, so handlers stay attached until removed with
    /// -=. Invoking a field that has no handlers calls null and throws, so callers must check it
    /// first.
    /// </summary>
    public static onStartGame OnStartGame;
    public static onAttackNPC OnAttackNPC;
    public static onAuto OnAuto;
    public static onBackJump OnBackJump;
    public static onClickTest1 OnClickTest1;
    public static onClickSkill OnClickSkill;
    public static onClickPause OnClickPause;
    public static onClickResume OnClickResume;
    public static onRevival OnRevival;
    public static onFinishDash OnFinishDash;
    public static onHPZero OnHPZero;
    public static onTimeZero OnTimeZero;
    public static onDash OnDash;
    public static onAttack OnAttack;
    public static onUseItem OnUseItem;
    public static onInGameStart OnInGameStart;
}
