/*
 * Moves the shared selection outline onto this object's position when setSelection is called.
 */
using System;
using UnityEngine;

[Serializable]
public class SimpleSelectionScr : MonoBehaviour
{
    public GameObject selOutline;

    public virtual void setSelection()
    {
        selOutline.transform.position = transform.position;
    }

    public virtual void Main()
    {
    }
}
