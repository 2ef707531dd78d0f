/*
 * Checks whether the selected car can take the next level of an upgrade and, if so, records that
 * upgrade as current.
 */
using UnityEngine;

public class MenuUpgrades : MonoBehaviour
{
    /// <summary>
    /// Index 0 is empty so upgrade numbers 1 to 4 index their names directly.
    /// </summary>
    public static string[] Upgrade = new string[]{ "", "Speed", "Acceleration", "Boost", "Handling"};

    /// <summary>
    /// True only below level 5 with money covering the next level's price; CurrentUpgrade changes
    /// only on success.
    /// </summary>
    public static bool CheckUpgrades(int upgrade)
    {
        if (GameManager.Instance.Upgrades.cars[GameManager.Instance.SelectedCarSingleRace, upgrade] < 5)
        {
            if (GameManager.Instance.Money >= Constants.UpgradesPrices[GameManager.Instance.Upgrades.cars[GameManager.Instance.SelectedCarSingleRace, upgrade] + 1])
            {
                GameManager.Instance.CurrentUpgrade = upgrade;

                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
}
