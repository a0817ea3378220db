/*
 * Supplies opponent portraits: Inspector sprites are extended at runtime by downloading numbered
 * PNGs from url, and GetPict hands out each picture once until GSL clears the shown indexes on a
 * scene load. Check fetches m0, w0, m1, w1 and so on, turning each texture into a sprite; a
 * texture 8 pixels wide or less ends that gender's series. A stalled download stops Check and
 * starts CheckConnection, which waits for the network and resumes from the failed file.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ImageManager : MonoBehaviour
{
    public List<Sprite> man;
    public List<Sprite> woman;
    public List<int> manShowedImgIndex = new List<int>();
    public List<int> womanShowedImgIndex = new List<int>();
    string failedFileName;
    public static ImageManager ins;
    /// <summary>
    /// Index 0 marks the men's series finished, index 1 the women's.
    /// </summary>
    bool[] checkCompleted = new bool[2];
    readonly float requestTimeOut = 5f;
    [SerializeField] string url = "https://images.example/onlineAI/"; // folder holding m0.png, w0.png, ...

    private void Awake()
    {
        // Only the first instance is stored; later ones are not removed.
        if (ins == null) ins = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Check());
    }

    /// <summary>
    /// Picks a random image not yet in the shown list and records it; returns null when every
    /// image of that gender is already shown.
    /// </summary>
    public Sprite GetPict(Jk gender)
    {
        switch(gender)
        {
            case Jk.man:
                // The first draw is always replaced by the do-while; the Count check means an
                // unused index remains, so the retries eventually land on one.
                if (man.Count > manShowedImgIndex.Count)
                {
                    int r = Random.Range(0, man.Count);

                    do r = Random.Range(0, man.Count);
                    while (manShowedImgIndex.Contains(r));

                    manShowedImgIndex.Add(r);
                    return man[r];
                }
                break;
            case Jk.woman:
                if (woman.Count > womanShowedImgIndex.Count)
                {
                    int r = Random.Range(0, woman.Count);

                    do r = Random.Range(0, woman.Count);
                    while (womanShowedImgIndex.Contains(r));

                    womanShowedImgIndex.Add(r);
                    return woman[r];
                }
                break;
        }
        return null;
    }

    IEnumerator Check()
    {
        // Resumes from failedFileName: its first letter picks the gender ("m" is 0) and the rest
        // is the number.
        int number = string.IsNullOrEmpty(failedFileName) ? 0 : int.Parse(failedFileName.Substring(1));
        while (number < 1000)
        {
            // After a timeout on w12, for example, the resumed pass starts at number 12 with
            // gender 1, so m12 is not fetched again; clearing failedFileName makes the following
            // numbers start with the men's file.
            int gender = string.IsNullOrEmpty(failedFileName) ? 0 : failedFileName[0] == 'm' ? 0 : 1;
            failedFileName = null;
            while (gender < 2)
            {
                // A finished gender is skipped, and the coroutine stops once both are finished.
                if (checkCompleted[gender])
                {
                    if (checkCompleted[0] && checkCompleted[1])
                    {
                        print("All data downloaded!");
                        yield break;
                    }
                }
                else
                {
                    bool pria = gender == 0;
                    string fileName = (pria ? "m" : "w") + number;

                    WWW www = new WWW(url + fileName + ".png");

                    float lastProgress = 0, requestTime = 0;
                    // If progress stalls for requestTimeOut seconds, the failed name is kept and the
                    // download restarts once the network is reachable.
                    while (www.progress < 1 || !www.isDone)
                    {
                        print(www.progress);
                        if (requestTime > requestTimeOut)
                        {
                            print("Request Time Out!");
                            failedFileName = fileName;
                            StartCoroutine(CheckConnection());
                            www.Dispose();
                            yield break;
                        }

                        yield return new WaitForEndOfFrame();

                        // Only time with no change in progress counts toward the timeout.
                        if (www.progress == lastProgress) requestTime += Time.deltaTime;
                        else requestTime = 0;
                        lastProgress = www.progress;
                    }
                    print("Done is: " + www.progress);

                    Texture2D text2D = www.texture;
                    www.Dispose();
                    if (text2D.width <= 8) checkCompleted[gender] = true;
                    else
                    {
                        // Sprites use the whole texture, a centred pivot and 100 pixels per unit.
                        if (pria) man.Add(Sprite.Create(text2D, new Rect(0, 0, text2D.width, text2D.height), new Vector2(0.5f, 0.5f), 100));
                        else woman.Add(Sprite.Create(text2D, new Rect(0, 0, text2D.width, text2D.height), new Vector2(0.5f, 0.5f), 100));
                    }
                }

                gender++;
            }
            number++;
        }
    }

    /// <summary>
    /// Polls reachability once a second before restarting Check.
    /// </summary>
    IEnumerator CheckConnection()
    {
        while (Application.internetReachability == NetworkReachability.NotReachable) yield return new WaitForSeconds(1);
        StartCoroutine(Check());
    }
}
