using UnityEngine;

/// <summary>
/// The progress bar that GameManager keeps behind ReturnProgressSlider; nothing calls a member of it.
/// </summary>
public class ProgressSlider : MonoBehaviour {
}
