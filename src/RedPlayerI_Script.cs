/*
 * Records the name of the last blocks-tagged trigger this piece entered in a static field, shared
 * by every instance, and plays the safe-house sound on its first entry into Safe House.
 */
using UnityEngine;

public class RedPlayerI_Script : MonoBehaviour
{
    public static string redPlayerI_ColName;
    bool isWin = false;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "blocks")
        {
            redPlayerI_ColName = col.gameObject.name;

            if (col.name == "Safe House" && !isWin)
            {
                isWin = true;
                SoundManagerScript.safeHouseAudioSource.Play();
            }
        }
    }

    void Start()
    {
        // Resets the shared name on Start, because a static value lasts beyond the previous scene.
        redPlayerI_ColName = "none";
    }

}
