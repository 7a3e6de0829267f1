using UnityEngine;

/// <summary>
/// The option screen's component: the owner whose coroutines run its DWOptionStates' exits.
/// </summary>
public class DWOption : MonoBehaviour
{
}
