/*
 * Drives the car-select, time-trial, single-race and upgrade menu screens from state held in
 * GameManager.Instance. Awake records each car model's start position and sizes a per-car skin
 * array. Start loads saved menu settings and shows the selected car. After that the screen changes
 * only in response to GameManager's static events, which OnEnable and OnDisable attach and detach.
 * The skin array starts as a copy of GameManager.Instance.Skins and, half a second after Start,
 * becomes that same array, so later skin changes write straight into GameManager's data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuObjects : MonoBehaviour
{
    public GameObject[] cars;
    public Texture2D[] TracksImages;
    public Texture2D[] MapsImages;
    public Image TrialCar;
    public Sprite[] CarsImages;
    /// <summary>
    /// Start positions captured in Awake; ChangeCar moves hidden cars back to these.
    /// </summary>
    private Vector3[] carsPositions;
    public MeshRenderer timeTrial, timeTrialMap;
    public Text timeTrialTitle;

    public Text stageSelectTitle;
    public MeshRenderer stageSelect, stageMap;

    public Texture2D lockedImage;
    public GameObject nextTimeTrial;
    public GameObject nextCarSingleRace;
    public GameObject upgradeesButton;
    public GameObject nextTrackSingleRace;
    public Text RequiredTimeTrial, BestTimeTrial, BestSingleRace;

    public Text coinsAvailable;
    public Image[] UpgradeBars;
    public Image[] UpgradeButtons;

    public GameObject lockedCarUi;
    /// <summary>
    /// Unlock flags per time trial, filled for trials 2 through 8 by CheckUnlockedTimeTrials;
    /// entries 0 and 1 stay false.
    /// </summary>
    private bool[] unlockedTimeTrial = new bool[9];
    public Text confirmUpgrade;
    public GameObject confirmuUpgradeButton;
    public GameObject buyCoinsUpgradeButton;

    /// <summary>
    /// Indexed by the selected car number; ApplySkin puts the chosen skin texture on the
    /// MeshRenderer of the entry at that index.
    /// </summary>
    public GameObject[] carsMaterials = new GameObject[6];
    public int[] skin;

    public GameObject buyCarPanel;
    public GameObject buyCarButton;

    public bool delayedStartRunning;

    public bool canChange = true;

    void Awake()
    {
        // GameManager gets the car count before any script's Start can read it, since Awake runs
        // before every Start.
        GameManager.Instance.NumberOfCars = cars.Length;

        // One slot more than there are cars, so car numbers 1 to cars.Length index it directly;
        // every entry starts at skin 1, the first selectable texture.
        skin = new int[cars.Length + 1];
        skin[0] = 1;
        carsPositions = new Vector3[cars.Length];

        for (int i = 0; i < cars.Length; i++)
        {
            skin[i + 1] = 1;
            // Captured here, before any car can be moved, so hidden cars can be returned to where
            // the scene placed them.
            carsPositions[i] = cars[i].transform.position;
        }
    }

    void Start()
    {
        coinsAvailable.text = "$" + GameManager.Instance.Money.ToString();
        CheckUnlockedTimeTrials();
        // Must run before the copy below and before ChangeCar, because it fills
        // GameManager.Instance.Skins and the selected car from saved preferences.
        MenuSavedVariables.LoadMenuVariables();

        for (int i = 0; i < skin.Length; i++)
        {
            // Copies element by element, so GameManager.Instance.Skins must hold at least
            // cars.Length + 1 entries; when loaded from preferences it has six, which fits at most
            // five cars.
            skin[i] = GameManager.Instance.Skins[i];
        }

        ChangeCar();
        StartCoroutine(DelayedSkins());
    }

    IEnumerator DelayedSkins()
    {
        // After the wait, skin and GameManager.Instance.Skins refer to the same array object, so
        // ChangeSkin, NextSkin and PreviousSkin then change GameManager's stored skins directly
        // instead of a local copy.
        yield return new WaitForSeconds(0.5f);
        skin = GameManager.Instance.Skins;
    }

    /// <summary>
    /// These are static events, so each subscription must be removed in OnDisable; otherwise a
    /// disabled or destroyed menu would still be invoked.
    /// </summary>
    void OnEnable()
    {
        GameManager.OnChangeCar += ChangeCar;
        GameManager.OnChangeTimeTrial += ChangeTimeTrial;
        GameManager.OnChangeSingleRaceTrack += ChangeSingleRaceTrack;
        GameManager.OnChangeMode += ModeChange;
        GameManager.OnUpgrades += UpdateUpgradeBars;
        GameManager.OnChangeMoney += UpdateMoney;
        GameManager.OnUpgradeConfirm += UpgradeConfirmMenu;
        GameManager.OnChangeSkin += ChangeSkin;
    }

    void OnDisable()
    {
        GameManager.OnChangeCar -= ChangeCar;
        GameManager.OnChangeTimeTrial -= ChangeTimeTrial;
        GameManager.OnChangeSingleRaceTrack -= ChangeSingleRaceTrack;
        GameManager.OnChangeMode -= ModeChange;
        GameManager.OnUpgrades -= UpdateUpgradeBars;
        GameManager.OnChangeMoney -= UpdateMoney;
        GameManager.OnUpgradeConfirm -= UpgradeConfirmMenu;
        GameManager.OnChangeSkin -= ChangeSkin;
    }

    /// <summary>
    /// Shows only the model whose number matches SelectedCarSingleRace, applies its skin, and
    /// returns every other model to its start position. The locked-state panels are set inside the
    /// loop but depend only on the selected car, so each pass gives the same result. Ends by
    /// refreshing the upgrade bars for the selected car.
    /// </summary>
    void ChangeCar()
    {
        for (int i = 0; i < cars.Length; i++)
        {
            if (i + 1 == GameManager.Instance.SelectedCarSingleRace)
            {
                cars[i].gameObject.SetActive(true);
                ApplySkin();
            }
            else
            {
                cars[i].gameObject.SetActive(false);
                cars[i].transform.position = carsPositions[i];
            }

            // Car 5 is the one sold for money: while locked it gets the purchase panel instead of
            // the plain locked notice, and neither the next nor the upgrade button.
            if (GameManager.Instance.SelectedCarSingleRace == 5 && GameManager.Instance.Progress.unlockedCars[5] == false)
            {
                lockedCarUi.gameObject.SetActive(false);
                buyCarPanel.SetActive(true);

                // The buy button needs at least 10000: a balance of 9999 hides it, 10000 shows it.
                if (GameManager.Instance.Money > 9999)
                {
                    buyCarButton.SetActive(true);
                }
                else
                {
                    buyCarButton.SetActive(false);
                }

                nextCarSingleRace.gameObject.SetActive(false);
                upgradeesButton.gameObject.SetActive(false);
            }
            else
            {
                buyCarPanel.SetActive(false);

                // Any other locked car shows the locked notice and hides next and upgrades; an
                // unlocked car shows both.
                if (GameManager.Instance.Progress.unlockedCars[GameManager.Instance.SelectedCarSingleRace] == false)
                {
                    lockedCarUi.gameObject.SetActive(true);
                    nextCarSingleRace.gameObject.SetActive(false);
                    upgradeesButton.gameObject.SetActive(false);
                }
                else
                {
                    lockedCarUi.gameObject.SetActive(false);
                    nextCarSingleRace.gameObject.SetActive(true);
                    upgradeesButton.gameObject.SetActive(true);
                }
            }
        }

        UpdateUpgradeBars();
    }

    /// <summary>
    /// Fills the time-trial panel for SelectedTimeTrial: title, target time and best time are
    /// always written, while the track image, map and reverse flag are applied only if that trial
    /// is unlocked.
    /// </summary>
    void ChangeTimeTrial()
    {
        timeTrialTitle.text = "TIME TRIAL " + GameManager.Instance.SelectedTimeTrial;
        RequiredTimeTrial.text = "TIME TO BEAT: " + Constants.timeTrialArray[GameManager.Instance.SelectedTimeTrial].TimeToUnlock.Stringify();
        BestTimeTrial.text = "BEST TIME: " + GameManager.Instance.Progress.bestTimes[GameManager.Instance.SelectedTimeTrial].Stringify();

        if (GameManager.Instance.Progress.unlockedTimeTrials[GameManager.Instance.SelectedTimeTrial])
        {
            if (!this.nextTimeTrial.activeSelf)
            {
            this.nextTimeTrial.SetActive(true);
            }

            ChangeTrackImage();
            // Only an unlocked trial updates GameManager.Instance.Reverse; a locked one leaves the
            // previous value in place.
            GameManager.Instance.Reverse = Constants.timeTrialArray[GameManager.Instance.SelectedTimeTrial].Reverse;
        }
        else
        {
            nextTimeTrial.SetActive(false);
            // Only the track image is swapped for the locked picture; the map keeps whatever it
            // showed last.
            timeTrial.material.mainTexture = lockedImage;
        }

        // Trials map to car sprites two at a time: trial 5 gives CarsImages[2], trial 8 gives
        // CarsImages[3]; a trial number outside 1 to 8 keeps the current sprite.
        if (GameManager.Instance.SelectedTimeTrial == 1 || GameManager.Instance.SelectedTimeTrial == 2)
        {
            TrialCar.sprite = CarsImages[0];
        }

        if (GameManager.Instance.SelectedTimeTrial == 3 || GameManager.Instance.SelectedTimeTrial == 4)
        {
            TrialCar.sprite = CarsImages[1];
        }

        if (GameManager.Instance.SelectedTimeTrial == 5 || GameManager.Instance.SelectedTimeTrial == 6)
        {
            TrialCar.sprite = CarsImages[2];
        }

        if (GameManager.Instance.SelectedTimeTrial == 7 || GameManager.Instance.SelectedTimeTrial == 8)
        {
            TrialCar.sprite = CarsImages[3];
        }
    }

    /// <summary>
    /// The trial's track number indexes both TracksImages and MapsImages, so both arrays must be
    /// ordered by track.
    /// </summary>
    void ChangeTrackImage()
    {
        timeTrial.material.mainTexture = TracksImages[Constants.timeTrialArray[GameManager.Instance.SelectedTimeTrial].Track];
        timeTrialMap.material.mainTexture = MapsImages[Constants.timeTrialArray[GameManager.Instance.SelectedTimeTrial].Track];

        // A reversed trial shows the map turned 180 degrees about z; the x and y rotation are kept
        // as they are.
        if (Constants.timeTrialArray[GameManager.Instance.SelectedTimeTrial].Reverse)
        {
            timeTrialMap.gameObject.transform.rotation = Quaternion.Euler(timeTrialMap.gameObject.transform.rotation.eulerAngles.x, timeTrialMap.gameObject.transform.rotation.eulerAngles.y, 180);
        }
        else
        {
            timeTrialMap.gameObject.transform.rotation = Quaternion.Euler(timeTrialMap.gameObject.transform.rotation.eulerAngles.x, timeTrialMap.gameObject.transform.rotation.eulerAngles.y, 0);
        }
    }

    /// <summary>
    /// Same pattern as the time-trial panel but for SelectedSingleRace, reading track number and
    /// reverse flag from Constants.timeTrialArray at the single-race index.
    /// </summary>
    void ChangeSingleRaceTrack()
    {
        if (GameManager.Instance.Progress.unlockedSingleRace[GameManager.Instance.SelectedSingleRace])
        {
            stageSelect.material.mainTexture = TracksImages[Constants.timeTrialArray[GameManager.Instance.SelectedSingleRace].Track];
            stageMap.material.mainTexture = MapsImages[Constants.timeTrialArray[GameManager.Instance.SelectedSingleRace].Track];

            if (Constants.timeTrialArray[GameManager.Instance.SelectedSingleRace].Reverse)
            {
                stageMap.gameObject.transform.rotation = Quaternion.Euler(stageMap.gameObject.transform.rotation.eulerAngles.x, stageMap.gameObject.transform.rotation.eulerAngles.y, 180);
            }
            else
            {
                stageMap.gameObject.transform.rotation = Quaternion.Euler(stageMap.gameObject.transform.rotation.eulerAngles.x, stageMap.gameObject.transform.rotation.eulerAngles.y, 0);
            }

            if (!this.nextTrackSingleRace.activeSelf)
            {
                this.nextTrackSingleRace.SetActive(true);
            }

            BestSingleRace.text = "BEST TIME: " + GameManager.Instance.Progress.bestTimes[GameManager.Instance.SelectedSingleRace].Stringify();
        }
        else
        {
            // A locked track gets the locked picture on the track image and an empty best-time
            // line; stageMap is left unchanged.
            this.nextTrackSingleRace.SetActive(false);
            this.stageSelect.material.mainTexture = this.lockedImage;
            this.BestSingleRace.text = string.Empty;
        }
    }

    void CheckUnlockedTimeTrials()
    {
        // Trial i depends on trial i - 1: it counts as unlocked when CheckTime accepts trial i -
        // 1's best time against that trial's target and that best time exceeds 10 ticks, which
        // rules out a record at or near zero. Example: a passing best on trial 3 unlocks trial 4.
        for (int i = 2; i < 9; i++)
        {
            if (GameManager.Instance.CheckTime(Constants.timeTrialArray[i - 1].TimeToUnlock, GameManager.Instance.Progress.bestTimes[i - 1]) && GameManager.Instance.TimeStructToTicks(GameManager.Instance.Progress.bestTimes[i - 1]) > 10)
            {
                unlockedTimeTrial[i] = true;
            }
            else
            {
                unlockedTimeTrial[i] = false;
            }
        }
    }

    /// <summary>
    /// Bars 1 to 4 match upgrade kinds 1 to 4; a level from 0 to 5 becomes a fill of level / 5, so
    /// level 3 gives 0.6. Bar 0 is not touched.
    /// </summary>
    void UpdateUpgradeBars()
    {
        for (int i = 1; i < 5; i++)
        {
            UpgradeBars[i].fillAmount = GameManager.Instance.Upgrades.cars[GameManager.Instance.SelectedCarSingleRace, i] / 5f;
        }
    }

    public void UpdateMoney()
    {
        coinsAvailable.text = "$" + GameManager.Instance.Money.ToString();

        // Bars are refreshed only in the scene at build index 1; elsewhere only the money text
        // changes.
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1){
            UpdateUpgradeBars();
        }
    }

    /// <summary>
    /// Builds the upgrade confirmation for GameManager.Instance.CurrentUpgrade on the selected car.
    /// The price shown is for the next level, so a part at level 2 shows UpgradesPrices[3]. At
    /// level 5 the part is reported maxed and the method returns before checking money or
    /// refreshing the balance.
    /// </summary>
    void UpgradeConfirmMenu()
    {
        if(GameManager.Instance.Upgrades.cars[GameManager.Instance.SelectedCarSingleRace, GameManager.Instance.CurrentUpgrade] < 5)
        {
            confirmUpgrade.text =  "Upgrade " + MenuUpgrades.Upgrade[GameManager.Instance.CurrentUpgrade] + " for " + Constants.UpgradesPrices[GameManager.Instance.Upgrades.cars[GameManager.Instance.SelectedCarSingleRace, GameManager.Instance.CurrentUpgrade] + 1] + " ?";
        }
        else
        {
            confirmUpgrade.text = "" + MenuUpgrades.Upgrade[GameManager.Instance.CurrentUpgrade] + " Maxed Out";
            confirmuUpgradeButton.SetActive(false);
            buyCoinsUpgradeButton.SetActive(false);
            return;
        }
 

        // CanUpgrade decides the confirm button; when it is false the price prompt is replaced
        // with the shortage message. The buy-coins button is hidden in every branch.
        if(GameManager.Instance.CanUpgrade)
        {
            confirmuUpgradeButton.SetActive(true);
            buyCoinsUpgradeButton.SetActive(false);
        }
        else
        {
            confirmUpgrade.text = "Not enough coins";
            confirmuUpgradeButton.SetActive(false);
            buyCoinsUpgradeButton.SetActive(false);
        }

        UpdateMoney();
    }

    /// <summary>
    /// A mode switch redraws all three panels, since each reads a different selection from
    /// GameManager.
    /// </summary>
    void ModeChange()
    {
        ChangeCar();
        ChangeSingleRaceTrack();
        ChangeTimeTrial();
    }

    /// <summary>
    /// Steps the selected car's skin forward, wrapping to 1 once it reaches the texture count, so
    /// texture 0 is never chosen. With 4 textures the sequence is 1, 2, 3, 1. Unlike ChangeSkin it
    /// does not apply the texture.
    /// </summary>
    public void NextSkin()
    {  
        skin[GameManager.Instance.SelectedCarSingleRace]++;

        if(Constants.Cars[GameManager.Instance.SelectedCarSingleRace].Textures.Length <= skin[GameManager.Instance.SelectedCarSingleRace])
        {
            skin[GameManager.Instance.SelectedCarSingleRace] = 1;
        }
    }

    /// <summary>
    /// Steps backward, wrapping from 1 to the last texture index, so with 4 textures skin 1 goes to
    /// 3.
    /// </summary>
    public void PreviousSkin()
    {
        skin[GameManager.Instance.SelectedCarSingleRace]--;

        if(skin[GameManager.Instance.SelectedCarSingleRace] < 1){
            skin[GameManager.Instance.SelectedCarSingleRace] = Constants.Cars[GameManager.Instance.SelectedCarSingleRace].Textures.Length - 1;
        }
    }

    /// <summary>
    /// Event handler for skin changes: moves one step in the given direction within 1 to
    /// Textures.Length - 1, then applies the result to the model.
    /// </summary>
    public void ChangeSkin(bool forward)
    {
        if(forward)
        {
            // Indexed by the car number itself, so this matches the index ApplySkin reads.
            skin[GameManager.Instance.SelectedCarSingleRace]++;

            // Uses equality, so this wrap relies on the value being at most Textures.Length - 1
            // before the increment.
            if(skin[GameManager.Instance.SelectedCarSingleRace] == Constants.Cars[GameManager.Instance.SelectedCarSingleRace].Textures.Length)
            {
                skin[GameManager.Instance.SelectedCarSingleRace] = 1;
            }
        }
        else
        {
            skin[GameManager.Instance.SelectedCarSingleRace]--;

            if(skin[GameManager.Instance.SelectedCarSingleRace] < 1)
            {
                skin[GameManager.Instance.SelectedCarSingleRace] = Constants.Cars[GameManager.Instance.SelectedCarSingleRace].Textures.Length - 1;
            }
        }

        ApplySkin();
    }

    /// <summary>
    /// Loads the texture at the path Constants.Cars gives for the car's current skin via
    /// Resources.Load and assigns it to that car's renderer, then records the skin number in
    /// GameManager.Instance.selectedSkin. Reading Renderer.material gives that renderer its own
    /// material instance, so only this model's texture changes.
    /// </summary>
    void ApplySkin()
    {
        Debug.Log("GameManager.Instance.SelectedCarSingleRace: " + GameManager.Instance.SelectedCarSingleRace);
        Debug.Log("skin.length: " + skin.Length);
        Debug.Log("skin[GameManager.Instance.SelectedCarSingleRace]]: " + skin[GameManager.Instance.SelectedCarSingleRace]);

        carsMaterials[GameManager.Instance.SelectedCarSingleRace].GetComponent<MeshRenderer>().material.mainTexture = (Texture) Resources.Load(Constants.Cars[GameManager.Instance.SelectedCarSingleRace].Textures[skin[GameManager.Instance.SelectedCarSingleRace]]);
        GameManager.Instance.selectedSkin = skin[GameManager.Instance.SelectedCarSingleRace];
    }
}
