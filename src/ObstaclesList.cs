/*
 * Holds an array of GameObjects assigned in the inspector, with no behaviour of its own.
 */
using UnityEngine;


	public class ObstaclesList : MonoBehaviour
	{
	public GameObject[] m_ObstaclesList;
	}
