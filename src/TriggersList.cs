/*
 * Holds an inspector-assigned array of trigger GameObjects; no behavior.
 */
using UnityEngine;

public class TriggersList : MonoBehaviour
{
    public GameObject[] m_TriggersList;
}
