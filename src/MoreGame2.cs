using UnityEngine;

/// <summary>
/// More-games panel; its close button in the scene deactivates it.
/// </summary>
public class MoreGame2 : MonoBehaviour
{
}
