/*
 * Holds a black overlay fully opaque for one second, then fades it out and destroys the overlay's
 * object.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FadeScreen : MonoBehaviour
{
    public Image blackScreen;

    private bool started;

    /// <summary>
    /// Start runs as a coroutine. Alpha is forced to 1 before the wait, so the fade always begins
    /// from full black.
    /// </summary>
    public virtual IEnumerator Start()
    {
        var color = blackScreen.color;
        color.a = 1.0f;
        blackScreen.color = color;
        yield return new WaitForSeconds(1f);
        started = true;
    }

    public virtual void Update()
    {
        if (started == true)
        {
            if (blackScreen.color.a > 0)
            {
                var color = blackScreen.color;
                // Alpha drops by 1 per second of frame time, so a full fade takes about one
                // second.
                color.a -= Time.deltaTime;
                blackScreen.color = color;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    public virtual void Main()
    {
    }
}
