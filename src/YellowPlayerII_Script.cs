/*
 * Records the name of the last blocks-tagged trigger this piece entered in a static field, shared
 * by every instance, and plays the safe-house sound on its first entry into Safe House.
 */
using UnityEngine;

public class YellowPlayerII_Script : MonoBehaviour
{
    public static string yellowPlayerII_ColName;
    bool isWin = false;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "blocks")
        {
            yellowPlayerII_ColName = col.gameObject.name;
            if (col.gameObject.name == "Safe House" && !isWin)
            {
                SoundManagerScript.safeHouseAudioSource.Play();
                isWin = true;
            }
        }
    }

    void Start()
    {
        // Resets the shared name on Start, because a static value lasts beyond the previous scene.
        yellowPlayerII_ColName = "none";
    }
}
