/*
 * Gold pickup that spins and, when the player touches it, grants money and removes itself. Objects
 * named with "Big" give 5 units with one fixed sound. Those named with "Small" give 1 unit, with a
 * sound chosen from a number in their name.
 */
using UnityEngine;

public class DestroyAlon : MonoBehaviour {
	public byte _Type;

	/// <summary>
	/// Makes the sphere a trigger and ensures a RotationSelf component exists, adding one only if
	/// missing.
	/// </summary>
	void OnEnable () {
		SphereCollider col = gameObject.GetComponent<SphereCollider>();
		if(col){
			col.isTrigger = true;
		}

		RotationSelf rpt = gameObject.GetComponent<RotationSelf>();
		if(rpt == null)
		{
			gameObject.AddComponent<RotationSelf>();
		}
	}
	
	void OnTriggerEnter(Collider other){
		if (other.CompareTag("Player")) {
			var playerConrol = other.gameObject.transform.root.GetComponent<PlayerController> ();
			if (playerConrol) {
				bool bBig = false;
				int nQuantity = 1;

                if (gameObject.name.Contains("Big"))
                {
                    bBig = true;
                    nQuantity = 5;

                    SoundPlayer.Instance.PlaySound("ingame_gold_effect_10", 0.5f, transform.position, 0);
                    StartCoroutine(Util.IEffectSpawner(304, transform.position, Quaternion.identity, 1.0f));
                }
                else if (gameObject.name.Contains("Small"))
                {
                    // The second space-separated token of the name must be a decimal integer,
                    // since Convert.ToInt32 throws on anything else. A value of zero or less plays
                    // no sound or effect.
                    string[] strGoldEnumID = gameObject.name.Split(' ');
                    if (strGoldEnumID.Length > 1)
                    {
                        int nGoldEnum = System.Convert.ToInt32(strGoldEnumID[1]);
                        if (nGoldEnum > 0)
                        {
                            // Maps the number to a sound index from 1 to 10, e.g. "Small 23": 23 %
                            // 10 = 3, plus 1 gives "ingame_gold_effect_04".
                            nGoldEnum = nGoldEnum % 10;
                            nGoldEnum = nGoldEnum + 1;

                            SoundPlayer.Instance.PlaySound("ingame_gold_effect_0" + nGoldEnum.ToString(), 0.5f, transform.position, 0);
                            StartCoroutine(Util.IEffectSpawner(304, transform.position, Quaternion.identity, 1.0f));
                        }
                    }
                    else
                    {
                        SoundPlayer.Instance.PlaySound("ingame_gold_effect_01", 0.5f, transform.position, 0);
                        StartCoroutine(Util.IEffectSpawner(304, transform.position, Quaternion.identity, 1.0f));
                    }
                }
				

				// Money is granted only for Big or Small names, but the object is destroyed on any
				// contact with a player controller.
				if (gameObject.name.Contains ("Big") || gameObject.name.Contains ("Small")) {
					InGameManager.instance.GainMoney (nQuantity, bBig);
				}
				
				Destroy (gameObject);
			}
		}
	}
}
