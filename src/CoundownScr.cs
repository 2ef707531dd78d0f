/*
 * Shows a four-step countdown image that steps down once per second. When it reaches zero it sets
 * GameInit.Started, which starts the race clock, and then destroys its own object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CoundownScr : MonoBehaviour
{
    public Sprite itemA;

    public Sprite itemB;

    public Sprite itemC;

    public Sprite itemD;

    public Image numbersImg;

    [NonSerialized]
    public static int num = 4;

    public virtual void Start()
    {
        // num is static, so it keeps its last value across scene loads and must be reset here. The
        // first decrement comes one second after Start, so image A shows for about one second.
        num = 4;
        InvokeRepeating("changenum", 1f, 1f);
    }

    public virtual void Update()
    {
        switch (num)
        {
            case 4:
                numbersImg.sprite = itemA;
                break;
            case 3:
                numbersImg.sprite = itemB;
                break;
            case 2:
                numbersImg.sprite = itemC;
                break;
            case 1:
                numbersImg.sprite = itemD;
                break;
            // Destroying the object also cancels the repeating changenum call.
            case 0:
                GameInit.Started = true;
                Destroy(gameObject);
                break;
        }
    }

    public virtual void changenum()
    {
        num--;
    }

    public virtual void Main()
    {
    }
}
