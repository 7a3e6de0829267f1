/*
 * Fills one attendance reward cell from a reward record: picks an icon sprite by reward category,
 * prints the amount, and shows or hides the received mark, which ShowReceiveEffect later animates
 * in.
 */
using UnityEngine;
using GALBENO.PACKET;

public class DailyItemData : MonoBehaviour
{
    public UISprite IconSp;
    public UILabel CountLbl;
    public UISprite ReceiveMarkSp;


    public void SetDailyItemData(MTB_ATTENDANCE_REWARD res, bool isrecv)
    {
        // Categories other than these four leave the sprite name unchanged.
        switch (res.attend_reward_type)
        {
            case eITEM_MAIN_CATE.GOLD:
                IconSp.spriteName = "CommonIconGold";
                break;
            case eITEM_MAIN_CATE.RCASH:
                IconSp.spriteName = "CommonIconR";
                break;
            case eITEM_MAIN_CATE.RSHOES:
                IconSp.spriteName = "CommonIconP";
                break;
            case eITEM_MAIN_CATE.LPOINT:
                IconSp.spriteName = "CommonIconLgp";
                break;
        }
        // The custom format adds group separators and keeps at least one digit, so 12345 shows as
        // 12,345 and 0 shows as 0.
        CountLbl.text = string.Format("{0:#,###0}", res.attend_reward_amount);
        if (isrecv)
        {
            ReceiveMarkSp.enabled = true;
        }
        else
        {
            ReceiveMarkSp.enabled = false;
        }
    }


    public void ShowReceiveEffect()
    {
        ReceiveMarkSp.GetComponent<TweenPosition>().PlayForward();
        ReceiveMarkSp.GetComponent<TweenScale>().PlayForward();

        ReceiveMarkSp.enabled = true;
    }

}
