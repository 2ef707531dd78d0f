using UnityEngine;

/// <summary>
/// The race screen that GameManager keeps behind ReturnInGameUI; nothing calls a member of it.
/// </summary>
public class InGameUI : MonoBehaviour {
}
