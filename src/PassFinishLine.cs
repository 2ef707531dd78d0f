/*
 * Marks the race finished the first time an object tagged "Player" enters this trigger; later
 * entries change nothing.
 */
using UnityEngine;

public class PassFinishLine : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player" && GameManager.Instance.Finished == false)
        {
            GameManager.Instance.Finished = true;
        }
    }
}
