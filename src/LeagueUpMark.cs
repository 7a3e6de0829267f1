using UnityEngine;

/// <summary>
/// Holds a reference to the up button that goes with a league mark.
/// </summary>
public class LeagueUpMark : MonoBehaviour {
    public GameObject UpButton;
}
