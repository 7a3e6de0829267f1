/// <summary>
/// 주기마다 
/// _arr_str_Item에서 무작위로 골라 아이템을 생성한다.
/// </summary>
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

using BaseInfoData;

/// <summary>
/// Each period reported by checkFireTime, drops one item picked at random from _arr_str_Item onto
/// the ground ahead of the owner.
/// </summary>
public class RMSkill_ItemGenerator : RMConstTimer {
    public PlayerController _Owner;

	private bool _isHit = false;
	private RaycastHit _hitInfo;

	[HideInInspector]
	public float _y_offset = 0.1f;
	[HideInInspector]
	public float _x_rot = -90f;
	[HideInInspector]
	public float _dropRange = 12f;

    private List<string> _arr_str_Item = new List<string>();

    /// <summary>
    /// Stores the period in _periodic and resets the elapsed time for the inherited timer.
    /// </summary>
    public RMSkill_ItemGenerator(PlayerController player, float tm) {
        _Owner = player;
        _periodic = tm;
        _elapsedTime = 0;
    }

    /// <summary>
    /// Write-only: each assignment appends a name, so a name set twice is twice as likely to be
    /// picked.
    /// </summary>
    public string _str_Item { set { _arr_str_Item.Add(value); } }

    public void Update() {
        if(!InGameManager.instance.bGameStart || InGameManager.instance.IsGamePaused()) {
            return;
        }

        if(checkFireTime()) {            
			// Integer Random.Range gives an index from 0 to Count-1; with an empty list the index
			// 0 is out of range, so at least one name must be set before the first fire.
			generateItem(_arr_str_Item[Random.Range(0,_arr_str_Item.Count)]);
        }
    }

    public void generateItem(string name) {
		if(!string.IsNullOrEmpty(name)){
			// 풀(prefabs 참조)
			SpawnPool pool = PoolManager.Pools["Items"];

			// Drop point is 12 units ahead along Forward; the cast runs from 10 above to 10 below
			// it, and nothing spawns if no ground is hit.
			Vector3 dropPos = _Owner.CharactorPos.position + (_Owner.Forward * _dropRange);

			Vector3 start = new Vector3(dropPos.x, dropPos.y + 10.0f, dropPos.z);
			Vector3 end = new Vector3(dropPos.x, dropPos.y - 10.0f, dropPos.z);
			_isHit = Physics.Linecast(start,end, out _hitInfo, 1 << LayerMask.NameToLayer("Ground") );			

			if (_isHit) 
			{
				var item = pool.Spawn(pool.prefabs[name], _hitInfo.point + new Vector3(0, _y_offset, 0f), Quaternion.identity) as Transform;

				// Parented to the owner's current road so it moves with it, and tilted by _x_rot
				// around x relative to the road's rotation.
				item.transform.parent = _Owner.wayPoint.gameObject.transform;
                item.transform.rotation = _Owner.wayPoint.gameObject.transform.rotation * Quaternion.Euler(_x_rot, 0f, 0f);
			}
		}
    }
}
