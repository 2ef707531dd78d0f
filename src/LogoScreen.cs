/*
 * Shows a logo for three seconds, fades its alpha out at one unit per second, then loads the next
 * scene in build order.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LogoScreen : MonoBehaviour
{
    public Image Logo;

    private bool dochange;

    public virtual IEnumerator Start()
    {
        // Start runs as a coroutine, and Update does nothing until this delay sets dochange.
        yield return new WaitForSeconds(3f);
        dochange = true;
    }

    public virtual void Update()
    {
        if (dochange == true)
        {
            if (Logo.color.a > 0)
            {
                var color = Logo.color;
                color.a -= Time.deltaTime;
                Logo.color = color;
            }
            else
            {
                Application.LoadLevel(Application.loadedLevel + 1);
            }
        }
    }

    public virtual void Main()
    {
    }
}
