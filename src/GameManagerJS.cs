/*
 * Declares static game-wide values for mode, unlocked stages and cars, and the chosen car and
 * stage. Being static, they last across scene loads. The component's own methods do nothing.
 */
using System;
using UnityEngine;

/**
 * Game Manager
 */

[Serializable]
public class GameManagerJS : MonoBehaviour
{
    [NonSerialized]
    public static int gameMode = 1;

    [NonSerialized]
    public static int unlockedStages = 1;

    [NonSerialized]
    public static int unlockedCars = 1;

    [NonSerialized]
    public static int selectedCar;

    [NonSerialized]
    public static int selectedStage;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
