/*
 * Drives an NPC's action-count gauge. Awake caches the root NPCController and its Prop, so this
 * component must sit under a root that has an NPCController. SetActionInfo sets the charge rate
 * and fills the count to the maximum. Update then grows the sprite fill while the shared
 * InGameUIMgr charge flag and the game-start flag are both set. Each time the fill reaches 1, it
 * adds one to ActionCount until the count reaches MaxActionCount.
 */
using UnityEngine;
using GALBENO.PACKET;

public class ActionCountController : MonoBehaviour
{
    public GameObject 		ActionCountObj;
    public UILabel    		ACCountLbl;
	public UISprite   		ACChargeValueSp;

	public UISprite   ACChargeBGSp;

	public bool       		isStartCharge;
    public float      		ACChargeVal;
    private RMPlayerProperty Prop;
    private NPCController m_Controller;

	public ActionCountController()
	{}

    void Awake()
    {
        Prop = transform.root.GetComponent<NPCController>().Prop;
        m_Controller = transform.root.GetComponent<NPCController>();
    }

    public void SetActionCountColor()
    {
        // NPC index 0 gets the first sprite pair and label tint, and every other index gets the
        // second.
        if(m_Controller.GetNPCIndex().Equals(0))
        {
			ACChargeBGSp.spriteName = "IngameActCount3";
			ACChargeValueSp.spriteName = "IngameActCountG";
            ACCountLbl.color = new Color(0.003921569f,0.5568628f,0.21176471f);
        }
		
		else
        {
			ACChargeBGSp.spriteName = "IngameActCount2";
			ACChargeValueSp.spriteName = "IngameActCountB";
            ACCountLbl.color = new Color(0.01369863f,0.41568628f,0.7019608f);
        }
    }

    void Update()
    {
        if (SingleObject<InGameUIMgr>.instance.Common.isStartCharge && InGameManager.instance.bGameStart)
        {
            // The label refreshes before the cap check, so it still shows the count while charging
            // is stopped at the maximum.
            ACCountLbl.text = Prop.ActionCount.ToString();
            if (Prop.ActionCount.Equals(Prop.MaxActionCount))
                return;
            float amount = ACChargeVal * Time.smoothDeltaTime;

            if(m_Controller != null)
            {
                float value = m_Controller.GetPassiveSkillValue(PassiveSkill.FastRechargeActionCount);
                if(value != 0)
                {
                    // The passive value is read as a percentage. For example, with ACChargeVal 0.2
                    // and a delta of 0.016, amount is 0.0032, and a value of 50 raises it to
                    // 0.0048.
                    amount += amount / 100 * value;
                }
            }
            
            ACChargeValueSp.fillAmount += amount;
            if(ACChargeValueSp.fillAmount >= 1.0f)
            {
                ACChargeValueSp.fillAmount = 1.0f;
                // The count is checked again because the fill can reach 1 on the frame the cap is
                // hit. The fill then stays at 1 and no count is added.
                if (Prop.ActionCount.Equals(Prop.MaxActionCount))
                    return;
                Prop.ActionCount++;
                ACChargeValueSp.fillAmount = 0;
            }
        }

    }
    public void SetActionInfo(PacketDeck cos)
    {
		ACChargeValueSp.fillAmount = 0;
		ACChargeVal = 1 / CharacterUtil.GetCostumeRechargeTime(cos);
		Prop.MaxActionCount = CharacterUtil.GetCostumeMaxActionCount(cos);
        Prop.ActionCount = Prop.MaxActionCount;
    }
    public void SetActionCountValue(float val)
    {
        // The argument is ignored. This sets only the local isStartCharge, while Update gates on
        // InGameUIMgr's Common flag.
        isStartCharge = true;
    }
    public void SetActionCountInfo(bool enable)
    {
		if (enable)
		{
			ActionCountObj.SetActive(true);
		}
		else
		{
			ActionCountObj.SetActive(false);
		}
	}
}
