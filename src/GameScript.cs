using UnityEngine;
using UnityEngine.UI;

public class GameScript : MonoBehaviour
{
    public static GameScript GS;

    [Header("LOCALIZATION")]
    public Image[] localizeAbleImg;
    public Sprite[] englishSprite,
        arabSprite;

    void Awake()
    {
        GS = this;
    }

    /// <summary>
    /// Language index 0 shows the Arabic art, any other the English art.
    /// </summary>
    public void LocalizeAll()
    {
        Sprite[] sprites = GSL.gsl.choosedLanguageIndex == 0 ? arabSprite : englishSprite;
        for (int i = 0; i < sprites.Length; i++)
        {
            localizeAbleImg[i].sprite = sprites[i];
        }
    }
}
