/*
 * Keeps static coin, unlocked-car and sound values on a scene component.
 */
using UnityEngine;

public class GameManagerTemp : MonoBehaviour {
	public static int mCoins = 11000;

	public static int unlockedCars = 1;

	public static int globalSounds = 1;

	int firstplay;
	// Use this for initialization
	void Start () {
	
	}
	

}
