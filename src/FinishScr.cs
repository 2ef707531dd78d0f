/*
 * When an object tagged Player enters this trigger, the race is marked finished in GameInit; later
 * entries change nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class FinishScr : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player" && GameInit.Finished == false)
        {
            GameInit.Finished = true;
        }
    }

    public virtual void Main()
    {
    }
}
