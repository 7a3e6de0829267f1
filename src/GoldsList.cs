/*
 * Holds an array of GameObjects assigned in the inspector, with no logic of its own.
 */
using UnityEngine;


	public class GoldsList : MonoBehaviour
	{
	public GameObject[] m_GoldsList;
	}
