/*
 * Runs a physics-driven daily prize wheel: a stored due time gates the spin button, a countdown
 * shows the wait, and a flick sets the wheel turning until a SpinnerReward trigger calls
 * GetReward. The due time is kept in PlayerPrefs under besok as DateTime ticks, and GetTomorrow
 * reads it back into tomorrow after every write. Update turns on rewardDetector only once the
 * wheel is nearly still and no reward has been taken yet. isGetReward then blocks any further
 * reward until the next spin clears it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Spin : MonoBehaviour {

    public Text rewardTxt;
    public Text timeLeftTxt;
    public Button spinBtn;
    public Button closeBtn;
    public GameObject notifObj;
    public GameObject parentWheel;
    public MainMenuScript scriptThatReceiveReward;
    public BoxCollider2D rewardDetector;

    /// <summary>
    /// The time, in ticks, when the next free spin is due; zero or any past value means a spin is
    /// available now.
    /// </summary>
    long tomorrow;
    Rigidbody2D rb;
    HingeJoint2D hj;
    Vector3 tempMousePos;

    public bool isGetReward = false;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        hj = GetComponent<HingeJoint2D>();
        GetTomorrow();
    }

    private void Start()
    {
       // Due or never stored: the missing key reads as Awake's time, which is already past, so
       // this spin is free; the due time is kept until SpinNow sets the next a day ahead.
       if(tomorrow - DateTime.Now.Ticks <= 0)
        {
            // Free Spin
            PlayerPrefs.SetString("besok", "" + tomorrow);
        } else
        {
            parentWheel.SetActive(false);
            spinBtn.interactable = false;
        }
        timeLeftTxt.enabled = true;
    }

    private void Update()
    {
        // Inside the band of plus or minus 0.9 the wheel is held at a slow 0.1 instead of coming
        // to a full stop.
        if(rb.angularVelocity >= -0.9f && rb.angularVelocity <= 0.9f && !isGetReward)
        {
            rewardDetector.enabled = true;
            rb.angularVelocity = 0.1f;
        } else
        {
            rewardDetector.enabled = false;
        }
    }

    private void LateUpdate()
    {
        long remaining = tomorrow - DateTime.Now.Ticks;

        if (remaining > 0)
        {
            // Hours are not wrapped; for example, 3,725 seconds left shows as 01h : 02m : 05s.
            long h = remaining / TimeSpan.TicksPerHour;
            long m = (remaining / TimeSpan.TicksPerMinute) % 60;
            long s = (remaining / TimeSpan.TicksPerSecond) % 60;

            timeLeftTxt.text = string.Format("Next Free Turn: {0}h : {1}m : {2}s", h.ToString("00"), m.ToString("00"), s.ToString("00"));
        }
        else
        {
            timeLeftTxt.enabled = false;
            spinBtn.interactable = true;
        }
    }

    void GetTomorrow()
    {
        // With no stored key the default is the current time, so a spin is due at once; a stored
        // string that is not a number makes long.Parse throw.
        tomorrow = long.Parse(PlayerPrefs.GetString("besok", ""+DateTime.Now.Ticks));
    }

    public void SpinNow()
    {
        closeBtn.interactable = false;
        timeLeftTxt.enabled = true;
        // The next due time is saved before the spin starts, so leaving during a spin still uses
        // up that day's turn.
        PlayerPrefs.SetString("besok", string.Empty + DateTime.Now.AddDays(1).Ticks);
        StartCoroutine(Spins());
        rb.angularDrag = UnityEngine.Random.Range(0.3f, 1f);
        // The spin speed is three times the world-space distance between tempMousePos and the
        // current pointer position.
        rb.angularVelocity = (tempMousePos - Camera.main.ScreenToWorldPoint(Input.mousePosition)).magnitude * 3;
        GetTomorrow();


    }

    IEnumerator Spins()
    {
        hj.useMotor = true;
        // The motor runs for a single physics step as a short push, and then isGetReward is
        // cleared so this spin can give a reward.
        yield return new WaitForFixedUpdate();
        hj.useMotor = false;
        isGetReward = false;
    }

    public void DisableAllReward()
    {
    }

    public void GetReward(int amount)
    {
        closeBtn.interactable = true;
        isGetReward = true;
        DisableAllReward();
        notifObj.SetActive(true);
        rewardTxt.text = "" + amount;
        GSL.gsl.IncreaseCoins(amount);
        scriptThatReceiveReward.RefreshCoins();
        Invoke("Close", 2.2f);
    }

    public void Close()
    {
        notifObj.SetActive(false);
    }

    public void FreeSpin()
    {
        spinBtn.interactable = true;
        // Storing 0 ticks puts the due time in the distant past, so LateUpdate makes the spin
        // button usable again.
        PlayerPrefs.SetString("besok", string.Empty + 0);
        GetTomorrow();
    }
}
