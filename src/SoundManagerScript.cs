using UnityEngine;

/// <summary>
/// Hands the scene's button and safe-house sounds to the scripts through statics when it wakes.
/// </summary>
public class SoundManagerScript : MonoBehaviour
{
    public static AudioSource buttonAudioSource;
    public static AudioSource safeHouseAudioSource;
    [SerializeField] AudioSource buttonSound;
    [SerializeField] AudioSource safeHouseSound;

    void Awake()
    {
        buttonAudioSource = buttonSound;
        safeHouseAudioSource = safeHouseSound;
    }
}
