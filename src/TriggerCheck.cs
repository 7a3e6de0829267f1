/*
 * Turns an invisible trigger volume on the map into a spawn point for characters or items, and
 * reports when the player or an NPC leaves it. Start hides the renderer, then runs
 * Trigger_SpawnCharacters before Trigger_SpawnItems; both choose by triggerType, and Custom
 * triggers choose further by _ID. OnTriggerExit builds a TriggerMessage and sends it through the
 * TriggerEvent singleton, under TRIGGER for the player and TRIGGERNPC for NPCs. Trigger_SpawnItems
 * can overwrite triggerType, so the value seen on exit may differ from the one set in the editor.
 */
using ixrinia.cha.nrc.protocols;
using UnityEngine;

public class TriggerCheck : MonoBehaviour
{

    /// <summary>
    /// Combines _ID and _Attrib into one character slot as _ID + _Attrib * 7; for example, _ID 2
    /// and _Attrib 3 give slot 23.
    /// </summary>
    private const int CHARACTER_COUNT = 7;
    public TriggersType triggerType;

    [HideInInspector]
    public int _ID;

    [HideInInspector]
    public int _Attrib;

    /// <summary>
    /// Prefab names used by the item branches; indices 7 and 8 hold the same chest name, and Custom
    /// IDs use both.
    /// </summary>
    string[] _strItems =
    {
      "Clock",
      "HealingPotion",
      "Magnet",
      "PowerPotion",
      "DashBoots",
      "WaterBomb",
      "Oilcan",
        "treasurechestObj3d",
        "treasurechestObj3d"
    };

    void Start()
    {
        // The volume stays visible in the editor but is hidden in play.
        if (GetComponent<Renderer>())
        {
            GetComponent<Renderer>().enabled = false;
        }

        // Characters spawn first, while triggerType still holds the editor value, because
        // Trigger_SpawnItems may rewrite it.
        Trigger_SpawnCharacters();
        Trigger_SpawnItems();
    }

    void OnDrawGizmos()
    {

    }

    void OnTriggerExit(Collider other)
    {
        // Counts only colliders tagged Player whose root object has a PlayerController.
        if (other.CompareTag("Player") && other.gameObject.transform.root.GetComponent<PlayerController>())
        {
            if (triggerType.Equals(TriggersType.Custom))
            {
                // A Custom trigger with _ID 9999 sends nothing when the player leaves.
                if (_ID == 9999) return;
            }

            TriggerMessage tvo = new TriggerMessage() { triType = triggerType, mesType = TriggerMessageType.Out };

            // The range depends on the enum's declaration order from MissionCharactor1 through
            // NPC6Trigger.
            if ((triggerType >= TriggersType.MissionCharactor1 && triggerType <= TriggersType.NPC6Trigger) || triggerType == TriggersType.NPC_SelectTrigger)
            {
                if (triggerType == TriggersType.NPC_SelectTrigger)
                {
                    tvo._id = _ID + (_Attrib * CHARACTER_COUNT);
                }

                // The message carries the world position of the first child's origin, so these
                // triggers need at least one child. The volume then becomes a solid collider after
                // the first player exit.
                tvo.message = gameObject.transform.GetChild(0).TransformPoint(Vector3.zero);
                gameObject.GetComponent<Collider>().isTrigger = false;
            }
            else
            {
                // Noritoken and Boss triggers leave _id at its default; Custom copies _ID.
                if (triggerType == TriggersType.NoritokenTrigger || triggerType == TriggersType.BossTrigger) { }
                else if (triggerType == TriggersType.Custom) { tvo._id = _ID; }
            }
            // Every qualifying player exit is sent, including types that match neither branch
            // above.
            TriggerEvent.Instance.TriggerEventFirePC(TrigEvent.TRIGGER, tvo);
        }

        if (other.CompareTag("NPC") && other.gameObject.transform.root.GetComponent<NPCController>())
        {
            NPCController nc = other.gameObject.transform.root.GetComponent<NPCController>();

            // Range test on the enum order; every type declared between RunAway5303 and
            // RunAway5406 reports NPC exits.
            if (triggerType >= TriggersType.RunAway5303 && triggerType <= TriggersType.RunAway5406)
            {

                TriggerMessage tvo = new TriggerMessage();
                tvo.triType = triggerType;
                // The NPC's id tells listeners which NPC left the volume.
                tvo._id = nc.id;
                tvo.mesType = TriggerMessageType.Out;
                TriggerEvent.Instance.TriggerEventFireNPC(TrigEvent.TRIGGERNPC, tvo);
            }

            // Goal triggers send the same Out message as the run-away range, under the NPC event
            // id.
            if (triggerType == TriggersType.GoleTrigger)
            {
                TriggerMessage tvo = new TriggerMessage();
                tvo.triType = triggerType;
                tvo._id = nc.id;

                tvo.mesType = TriggerMessageType.Out;
                TriggerEvent.Instance.TriggerEventFireNPC(TrigEvent.TRIGGERNPC, tvo);
            }
        }
    }

    void Trigger_SpawnCharacters()
    {
        // Reads the current stage data; a null SubMission1 or SubMission2 means no character is
        // spawned.
        StageInfoConnector stage = GameConnector.Instance.mStageInfo;

        if (triggerType == TriggersType.MissionCharactor1)
        {
            if (stage.SubMission1 != null)
            {
                // ValueX is used directly as the character pool index.
                InGameManager.instance.spawnToPool("Char", stage.SubMission1.ValueX);
            }
        }
        else if (triggerType == TriggersType.Mission2Spawn)
        {
            if (stage.SubMission2 != null)
            {
                InGameManager.instance.spawnToPool("Char", stage.SubMission2.ValueX);
            }
        }
        else if (triggerType >= TriggersType.NPC0Trigger && triggerType <= TriggersType.NPC6Trigger)
        {
            // The offset from NPC0Trigger picks the pool slot, e.g. NPC2Trigger gives 2.
            InGameManager.instance.spawnToPool("Char", (int)triggerType - (int)(TriggersType.NPC0Trigger));
        }
        else if (triggerType == TriggersType.Custom)
        {
            switch (this._ID)
            {
                // Custom IDs 5400 to 5427 map to slots 0 to 27; for example, 5412 gives 12.
                case 5400: case 5401: case 5402: case 5403:
                case 5404: case 5405: case 5406: case 5407:
                case 5408: case 5409: case 5410: case 5411:
                case 5412: case 5413: case 5414: case 5415:
                case 5416: case 5417: case 5418: case 5419:
                case 5420: case 5421: case 5422: case 5423:
                case 5424: case 5425: case 5426: case 5427:
                    InGameManager.instance.spawnToPool("Char", this._ID - 5400);
                    break;
            }
        }
        else if (triggerType == TriggersType.NPC_SelectSpawnTrigger)
        {
            // Needs a parent that carries a TriggerCheck and uses that parent's _ID and _Attrib;
            // for example, 1 + 2 * 7 gives slot 15.
            TriggerCheck tc = gameObject.transform.parent.GetComponent<TriggerCheck>();
            InGameManager.instance.spawnToPool("Char", tc._ID + (tc._Attrib * CHARACTER_COUNT));
        }
    }

    /// <summary>
    /// Each concrete branch starts an IItemSpawner coroutine at the trigger's position with a
    /// prefab name and an item ID. The random branches and many Custom IDs set triggerType and call
    /// this method again so that a concrete branch does the spawning, and the new type stays on the
    /// component.
    /// </summary>
    void Trigger_SpawnItems()
    {
        switch (triggerType)
        {
            // Fixed item IDs: 1000, 1001, 1003 and 1004 for the normal items, and 4000 to 4002 for
            // the speed items.
            case TriggersType.Item_Clock:
                StartCoroutine(Util.IItemSpawner(_strItems[0], 1000, gameObject.transform.position, Quaternion.identity, true));
                break;
            case TriggersType.Item_HelingPotion:
                StartCoroutine(Util.IItemSpawner(_strItems[1], 1001, gameObject.transform.position, Quaternion.identity, true));
                break;
            case TriggersType.Item_Magnet:
                StartCoroutine(Util.IItemSpawner(_strItems[2], 1003, gameObject.transform.position, Quaternion.identity, true));
                break;
            case TriggersType.Item_PowerPotion:
                StartCoroutine(Util.IItemSpawner(_strItems[3], 1004, gameObject.transform.position, Quaternion.identity, true));
                break;
            case TriggersType.Item_DashBoots:
                StartCoroutine(Util.IItemSpawner(_strItems[4], 4000, gameObject.transform.position, Quaternion.identity, true));
                break;
            case TriggersType.Item_WaterBomb:
                StartCoroutine(Util.IItemSpawner(_strItems[5], 4001, gameObject.transform.position, Quaternion.identity, true));
                break;
            case TriggersType.Item_Oilcan:
                StartCoroutine(Util.IItemSpawner(_strItems[6], 4002, gameObject.transform.position, Quaternion.identity, true));
                break;
            case TriggersType.Item_NomalRandom:
                {
                    // The integer Random.Range excludes its upper bound, so 0 to 2 is added to
                    // Item_Clock. This picks Item_Clock or one of the next two declared values.
                    triggerType = TriggersType.Item_Clock + Random.Range(0, 3);
                    Trigger_SpawnItems();
                }
                break;
            case TriggersType.Item_SpeedRandom:
                {
                    // Adds 0 or 1, giving Item_DashBoots or the next declared value.
                    triggerType = TriggersType.Item_DashBoots + Random.Range(0, 2);
                    Trigger_SpawnItems();
                }
                break;
            case TriggersType.Custom:
                {
                    // IDs 2000 to 2051, 3000 to 3012 and 88888, and any ID not listed, spawn
                    // nothing here.
                    switch (_ID)
                    {
                        case 2000: case 2001: case 2002: break;
                        case 2003:
                            break;

                        case 2004: case 2005: case 2006: case 2007: case 2008: case 2009: break;
                        case 2010:
                            break;

                        case 2011: case 2012: case 2013: case 2014: case 2015: case 2016: break;
                        case 2017:
                            break;

                        case 2018: case 2019: case 2020: break;
                        case 2021: case 2022: case 2023: case 2024: case 2025: case 2026: case 2027: case 2028: case 2029: case 2030: case 2031: case 2032: break;
                        case 2033:
                            break;
                        case 2034: case 2035: case 2036: case 2037: case 2038: case 2039: break;

                        case 2040:
                            break;

                        case 2041: case 2042: case 2043: case 2044: case 2045: case 2046: case 2047: case 2048: break;
                        case 2049:
                            break;

                        case 2050: case 2051: break;

                        case 3000: case 3001: case 3002: case 3003: case 3004: case 3005: case 3006: case 3007: case 3008: case 3009: case 3010: case 3011: case 3012: break;

                        case 5000: case 5001: case 5002: case 5003: case 5004: case 5005: case 5006:
                            // IDs 5000 to 5006 spawn the chest prefab at index 8, using _ID as the
                            // item ID.
                            StartCoroutine(Util.IItemSpawner(_strItems[8], _ID, gameObject.transform.position, Quaternion.identity, true));
                            break;
                        case 5700:
                            // IDs 5700 to 5704 and 5799 to 5899 switch to a built-in item type and
                            // recurse; 5702 instead spawns the chest directly.
                            triggerType = TriggersType.Item_Clock;
                            Trigger_SpawnItems();
                            break;
                        case 5701:
                            triggerType = TriggersType.Item_HelingPotion;
                            Trigger_SpawnItems();
                            break;
                        case 5702:
                            StartCoroutine(Util.IItemSpawner(_strItems[7], _ID, gameObject.transform.position, Quaternion.identity, true));
                            break;
                        case 5703:
                            triggerType = TriggersType.Item_Magnet;
                            Trigger_SpawnItems();
                            break;
                        case 5704:
                            triggerType = TriggersType.Item_PowerPotion;
                            Trigger_SpawnItems();
                            break;
                        case 5799:
                            triggerType = TriggersType.Item_NomalRandom;
                            Trigger_SpawnItems();
                            break;
                        case 5800:
                            triggerType = TriggersType.Item_DashBoots;
                            Trigger_SpawnItems();
                            break;
                        case 5801:
                            triggerType = TriggersType.Item_WaterBomb;
                            Trigger_SpawnItems();
                            break;
                        case 5802:
                            triggerType = TriggersType.Item_Oilcan;
                            Trigger_SpawnItems();
                            break;
                        case 5899:
                            triggerType = TriggersType.Item_SpeedRandom;
                            Trigger_SpawnItems();
                            break;

                        case 5900:
                        case 5901:
                        case 5902:
                            // IDs 5900 to 5902 read entries 0 to 2 of the stage's TargetObject
                            // list, which must be that long.
                            int itemID = GameConnector.Instance.mAddStageInfo.TargetObject[_ID - 5900].CompositionIdx;
                            InGameItemInfo info = ClientMetaData.Instance.MTB_INGAME_ITEM_DATA.bsonList.Find(p => p.idx.Equals(itemID));
                            StartCoroutine(Util.IItemSpawner(_strItems[7], _ID, gameObject.transform.position, Quaternion.identity, true));
                            break;
                        case 8000: case 8001: case 8002: case 8003: case 8004: case 8005: case 8006: case 8007:
                        case 8008: case 8009: case 8010: case 8011: case 8012: case 8013: case 8014: case 8015:
                        case 8016: case 8017: case 8018: case 8019: case 8020: case 8021: case 8022: case 8023:
                        case 8024: case 8025: case 8026: case 8027:
                            // IDs 8000 to 8027 create NPC 0 to 27 at the trigger's position.
                            InGameManager.instance.createNPC(_ID - 8000, gameObject.transform.position);
                            break;
                        case 9996:
                            // 9996 and 9700 spawn one unit below the trigger; 9980 spawns two
                            // units below and passes false as the last argument.
                            StartCoroutine(Util.IItemSpawner(_strItems[8], _ID, gameObject.transform.position - new Vector3(0f, 1f, 0f), Quaternion.identity, true));
                            break;
                        case 9998:
                            StartCoroutine(Util.IItemSpawner("Runningshoes", _ID, gameObject.transform.position, Quaternion.identity, true));
                            break;
                        case 9980:
                            StartCoroutine(Util.IItemSpawner("item_bak", _ID, gameObject.transform.position - new Vector3(0f, 2f, 0f), Quaternion.identity, false));
                            break;
                        case 9981:
                            GameObject lookGourd = new GameObject();
                            lookGourd.name = "LookGourd";
                            // The tag must exist in the project's tag list, or Unity throws on
                            // this assignment. The marker is an empty, unparented object at the
                            // trigger's position.
                            lookGourd.tag = "LookGourd";
                            lookGourd.transform.position = gameObject.transform.position;
                            break;
                        case 9700:
                            StartCoroutine(Util.IItemSpawner("Magnet", _ID, gameObject.transform.position - new Vector3(0f, 1f, 0f), Quaternion.identity, true));
                            break;
                        case 9796:
                            // Gives 0 to 99, split into five 20-point bands, each with its own
                            // item and ID; for example, 47 gives item_double with 9702.
                            int randNum = Random.Range(0, 100);
                            if (randNum >= 0 && randNum < 20)
                            {
                                StartCoroutine(Util.IItemSpawner("Magnet", 9700, gameObject.transform.position - new Vector3(0f, 1f, 0f), Quaternion.identity, true));
                            }
                            else if (randNum >= 20 && randNum < 40)
                            {
                                StartCoroutine(Util.IItemSpawner("item_jumping", 9701, gameObject.transform.position - new Vector3(0f, 1f, 0f), Quaternion.identity, true));
                            }
                            else if (randNum >= 40 && randNum < 60)
                            {
                                StartCoroutine(Util.IItemSpawner("item_double", 9702, gameObject.transform.position - new Vector3(0f, 1f, 0f), Quaternion.identity, true));
                            }
                            else if (randNum >= 60 && randNum < 80)
                            {
                                StartCoroutine(Util.IItemSpawner("item_slow", 9703, gameObject.transform.position - new Vector3(0f, 1f, 0f), Quaternion.identity, true));
                            }
                            else
                            {
                                StartCoroutine(Util.IItemSpawner("Runningshoes", 9704, gameObject.transform.position - new Vector3(0f, 1f, 0f), Quaternion.identity, true));
                            }
                            break;
                        case 88888:
                            break;
                    }
                }
                break;
        }
    }

}
