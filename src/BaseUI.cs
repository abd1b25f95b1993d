using UnityEngine;

/// <summary>
/// Base of the in-game panels such as PausePanel.
/// </summary>
public class BaseUI : MonoBehaviour {
}
