/*
 * Stores the name of the last blocks-tagged collider this piece enters in a static string shared
 * by every instance and reset to "none" in Start, and plays the safe-house sound the first time it
 * reaches Safe House.
 */
using UnityEngine;
using AutoLocalization;
using UnityEngine.SceneManagement;

public class GreenPlayerIII_Script : MonoBehaviour
{
    public static string greenPlayerIII_ColName;
    bool isWin;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "blocks")
        {
            greenPlayerIII_ColName = col.gameObject.name;

            if (col.gameObject.name == "Safe House" && !isWin)
            {
                SoundManagerScript.safeHouseAudioSource.Play();
                isWin = true;
            }
        }
    }

    private void Start()
    {
        greenPlayerIII_ColName = "none";
    }
}
