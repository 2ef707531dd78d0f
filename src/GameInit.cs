/*
 * Holds a race scene's shared static state and runs its lap clock. Start counts the checkpoints
 * and resets the flags. The clock ticks only after CoundownScr sets Started and stops once
 * Finished is set, either by FinishScr or by GameManager's OnFinishRace event, which this
 * component listens to while enabled. After the finish it fills in and shows the finish panel.
 * retryStage reloads the current scene and nextStage loads scene 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GameInit : MonoBehaviour
{
    [NonSerialized]
    public static bool dochange;

    [NonSerialized]
    public static int TotalChecks;

    [NonSerialized]
    public static bool Started;

    [NonSerialized]
    public static bool Finished;

    [NonSerialized]
    public static int ctrltype = 2;

    [NonSerialized]
    public static int playerpos = 6;

    [NonSerialized]
    public static int lap = 1;

    private int mins;

    private int secs;

    private float milsec;

    public Text GUIlaptimer;

    public GameObject[] cars;

    public GameObject carStartPos;
    public GameObject finishUi;

    private string besttime;

    public Text finTimesTxt;

    public GameInit()
    {
        besttime = "12345";
    }

    public virtual void Start()
    {
        Debug.Log("level: " + GameManager.Instance.Level);
        // Only objects tagged Checkpoint that exist when Start runs are counted.
        TotalChecks = GameObject.FindGameObjectsWithTag("Checkpoint").Length;
        // These statics survive scene reloads, so each one is reset here for a retried stage; the
        // clock waits for CoundownScr to set Started.
        Started = false;
        Finished = false;
        GameManager.Instance.Finished = false;
        dochange = false;
        playerpos = 6;
        lap = 1;
    }

    // PassFinishLine finishes the race through GameManager.
    public virtual void OnEnable()
    {
        GameManager.OnFinishRace += FinishRace;
    }

    public virtual void OnDisable()
    {
        GameManager.OnFinishRace -= FinishRace;
    }

    public virtual void FinishRace()
    {
        Finished = true;
    }

    public virtual void Update()
    {
        if (Started == true)
        {
            if (Finished == false)
            {
                // milsec counts hundredths at 100 per second, and each time it reaches 100 one
                // second is carried into secs. For example, 99.5 plus 1.2 gives 100.7, which
                // leaves 0.7 and adds a second.
                milsec += 100 * Time.deltaTime;
                if (milsec >= 100)
                {
                    milsec -= 100;
                    secs++;
                }

                // secs rolls over into mins only while mins is below 9, so at 9 minutes secs keeps
                // counting past 59.
                if (secs > 59 && mins < 9)
                {
                    secs = 0;
                    mins++;
                }
            }
        }

        // The text is rebuilt every frame, so before the start and after the finish it shows the
        // frozen time. The float format rounds: 1 min, 5 s and 7.6 hundredths displays as
        // 1'05''08.
        string secsText = secs.ToString("00");
        string milsecText = milsec.ToString("00");
        GUIlaptimer.text = mins + "'" + secsText + "''" + milsecText;
        if (Finished == true)
        {
            // Only the first line holds the measured time; the other two lines are fixed zero
            // times.
            finTimesTxt.text = mins + "'" + secsText + "''" + milsecText + "\n0'00''00\n0'00''00";
            finishUi.gameObject.SetActive(true);
        }
    }

    public virtual void retryStage()
    {
        // Reloading runs Start again, which resets the static flags for the new attempt.
        Application.LoadLevel(Application.loadedLevelName);
    }

    public virtual void nextStage()
    {
        Application.LoadLevel(0);
    }

    public virtual void Main()
    {
    }
}
