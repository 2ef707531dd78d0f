/*
 * Spins its object about its local z axis at speed degrees per second, 20 by default, scaled by
 * frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class SimpleRotator : MonoBehaviour
{
    public float speed;

    public SimpleRotator()
    {
        speed = 20f;
    }

    public virtual void Update()
    {
        transform.Rotate(Vector3.forward * (speed * Time.deltaTime));
    }

    public virtual void Main()
    {
    }
}
