/*
 * Keeps one game-state object alive across scenes: bet, player count and colour, coins, level,
 * turn order and opponent data, plus text translation. Awake settles the singleton and loads
 * coins, and Start derives the level from stored wins, snapshots the turn order and hooks scene
 * loads. Every scene load and language change runs DelayedStart, which translates all Text objects
 * and then lets the menu or game script localize its own content. FindMatch fakes online
 * matchmaking against AI, and WinnerBet persists winnings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;
using AutoLocalization;
using System.Linq;
using Kakera;

public class GSL : MonoBehaviour
{
	public static GSL gsl;
	public int bet;
	public int playerAmount;
	public string playerColor = "RED";
	public int playerLvl;
	public bool useAI;
	public bool fakeOnlineMode;
	public bool isRegistered;
	public long coins;
	public List<string> playerLocalNames;
	public List<string> playerTurns;
	public Text tempTxt;
	public GameObject DcNotif;
	public List<Sprite> flags;
	public Sprite playerAvatar;
	[SerializeField] PickerController pc;
	bool hasInitialized;

	/// <summary>
	/// Parallel lists: originalText[i] is the untranslated string of theText[i], recorded on the
	/// first pass after a scene load.
	/// </summary>
	[HeaderAttribute("LOCALIZATION")]
	List<Text> theText = new List<Text>();
	List<string> originalText = new List<string>();
	[HideInInspector]
	public int choosedLanguageIndex;

	[HeaderAttribute("Oppnonent Setup")]
	public List<Sprite> avatar;
	public List<int> indexAvatarWanita;
	public string[] listNamaPria;
	public string[] listNamaWanita;

	[HeaderAttribute("Opponent Data")]
	public Sprite[] opponentAvatar;
	public string[] opponentName;
	public string[] opponentWinCount;
	public string[] opponentLvl;
	/// <summary>
	/// Snapshot of the Inspector turn order taken in Start, before SetupTurns replaces playerTurns.
	/// </summary>
	string[] tempPlayerTurns;

	void Awake()
	{
		if (gsl != null && gsl != this)
		{
			Destroy(gameObject);
		}
		else
		{
			gsl = this;
			PickerController.pc = pc;
			choosedLanguageIndex = PlayerPrefs.GetInt("LanguageIndex", 3);
			DontDestroyOnLoad(gameObject);
		}

		// Coins are kept as a string so a long value fits; without one, the int under the same
		// key, or 5000, is used.
		coins = long.Parse(PlayerPrefs.GetString("Coins", "" + PlayerPrefs.GetInt("Coins", 5000)));
	}

	/// <summary>
	/// Clearing lets the next pass record this scene's originals and lets ImageManager hand out
	/// opponent pictures again.
	/// </summary>
	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		theText.Clear();
		originalText.Clear();

		if(ImageManager.ins)
        {
			ImageManager.ins.womanShowedImgIndex.Clear();
			ImageManager.ins.manShowedImgIndex.Clear();
		}

		StartCoroutine(DelayedStart());

    }

	public void LocalizedAllText()
	{
		// Once originals are recorded, a pass restores them first instead of recording again;
		// index 3, the Awake default, then stops with the originals in place.
		bool getOriginalText = theText.Count > 0;

		if (getOriginalText)
		{
			ReturnToOriginal();

			if (MainMenuScript.instance)
			{
				MainMenuScript.instance.LocalizeAll();
			}

			if (choosedLanguageIndex == 3)
			{
				return;
			}
		}


		List<Text> alltext = new List<Text>();

		// Includes inactive Text objects; only texts whose translation differs are recorded for
		// restoring.
		foreach (Text text in Resources.FindObjectsOfTypeAll<Text>())
		{
			if (text.tag == "notLocalizeable") { continue; }
			string newText = (text.tag == "totalLocalizeOnly") ? LanguageManager.instance.GetMeaning(text.text, (Languages)choosedLanguageIndex) : LanguageManager.instance.GetMeaningGen2(text.text, (Languages)choosedLanguageIndex);

			if (!getOriginalText)
			{
				if (newText != text.text)
				{
					theText.Add(text);
					originalText.Add(text.text);
				}
			}

			text.text = newText;
		}


	}

	IEnumerator DelayedStart()
	{
		// The waits let the scene's objects exist before translation and make the menu or game
		// script's LocalizeAll run after the global pass.
		yield return new WaitForEndOfFrame();

		LocalizedAllText();

		yield return new WaitForEndOfFrame();

		if(MainMenuScript.instance)
		{
			MainMenuScript.instance.LocalizeAll();
		}
		else if( GameScript.GS)
        {
			GameScript.GS.LocalizeAll();
        }
		

	}

	void ReturnToOriginal()
	{
		for (int i = 0; i < theText.Count; i++)
		{
			if (theText[i])
			{
				theText[i].text = originalText[i];
			}
		}
	}

	public void ChangeLanguage(int languages)
	{
		if (choosedLanguageIndex == languages)
		{
			return;
		}

		choosedLanguageIndex = languages;
		PlayerPrefs.SetInt("LanguageIndex", languages);

		StartCoroutine(DelayedStart());

	}

	void Start()
	{
		tempPlayerTurns = playerTurns.ToArray();
		int today = PlayerPrefs.GetInt("today");

		flags = new List<Sprite>();
		flags.AddRange(Resources.LoadAll("BenderaNegara", typeof(Sprite)).Cast<Sprite>().ToArray());
		// Each level costs 5 times its number in wins: 12 wins give 12-5=7, reaching level 2, then
		// 7-10 drops below zero and stops at 2; the cap is 100.
		int tempMatch = PlayerPrefs.GetInt("winMatch");
		playerLvl = 1;
		while (playerLvl < 100)
        {
			tempMatch -= playerLvl * 5;
			if (tempMatch <= 0) break;
			playerLvl++;
		}
		GiveNotif();
		SceneManager.sceneLoaded += OnSceneLoaded;
		StartCoroutine(DelayedStart());
	}

	void GiveNotif()
	{
		Color32 color = new Color32(0, 153, 255, 255);
		string title = "Someone wants to compete with you!";
		string text = "Click here and then tap \"online match\" to begin!";
	}

    private void OnLevelWasLoaded(int index)
    {
		GiveNotif();
    }

    public IEnumerator FindMatch()
	{
		yield return new WaitForSeconds(1);
		tempTxt.text = AutoLocalization.Utilities.ConvertGen1("Waiting For Players Done Loading...");
		yield return new WaitForSeconds(Random.Range(0.5f, 4f));
		useAI = true;
		fakeOnlineMode = true;
		// Values run 1 to 4; with two players 1-2 give RED and 3-4 GREEN, and the second menu slot
		// is set to GREEN.
		int randomColIndex = Random.Range(1, 5);
		if (playerAmount == 2)
		{
			playerColor = randomColIndex <= 2 ? "RED" : "GREEN";
			MainMenuScript.instance.playersCol[1] = "GREEN";
		}
		else
		{
			playerColor = randomColIndex == 1 ? "RED" : randomColIndex == 2 ? "BLUE" : randomColIndex == 3 ? "GREEN" : "YELLOW";
		}
		SoundManagerScript.buttonAudioSource.Play();
		SetupTurns(MainMenuScript.instance.playersCol, playerAmount);
		SceneManager.LoadScene("OnlineLudo");
	}

	public void IncreaseCoins(long amount)
	{
		coins += amount;
		PlayerPrefs.SetString("Coins", "" + coins);
	}

	public int indexSprite(Image sr)
	{
		for (int i = 0; i < avatar.Count; i++)
		{
			if (sr.sprite.name == avatar[i].name)
			{
				return i;
			}
		}
		print("Gambar tidak ada");
		// An unknown sprite name yields 0, the same as the first avatar.
		return 0;
	}

	public int WinnerBet(bool isFirst)
	{
		if (!fakeOnlineMode) return 0;
		// Only fake online matches pay: with bet 100 first place adds 300 and any other place 100;
		// the win count raises the level computed in Start.
		int amount = bet * (isFirst ? 3 : 1);
		IncreaseCoins(amount);
		PlayerPrefs.SetInt("winMatch", PlayerPrefs.GetInt("winMatch") + 1);
		return amount;

	}

	public void SetupTurns(string[] playersColor, int howManyPlayerx)
    {
		playerTurns = new List<string>();
		for(int i = 0; i < howManyPlayerx; i++)
        {
			playerTurns.Add(playersColor[i]);
        }
    }

	public void SetupTurnsForAI(int howManyPlayerx)
    {
		playerTurns = new List<string>();
		playerTurns.AddRange(tempPlayerTurns);

		// Needs at least four snapshot entries. Two players: slot 1 becomes GREEN for a RED
		// player, else the player's colour, and two entries remain. Three: a YELLOW player gets
		// GREEN and YELLOW in slots 1 and 2, and the fourth is dropped.
		if (howManyPlayerx == 2)
		{
			if (playerColor == "RED")
			{
				playerTurns[1] = "GREEN";
			}
			else
            {
				playerTurns[1] = playerColor;
            }
			playerTurns.RemoveRange(2, 2);
		}
		else if(howManyPlayerx == 3)
        {
			if(playerColor == "YELLOW")
            {
				playerTurns[1] = "GREEN";
				playerTurns[2] = "YELLOW";
            }

			playerTurns.RemoveAt(3);
		}
    }

	public void Disconnect()
    {
		StartCoroutine(Disconnected());
    }

	IEnumerator Disconnected()
    {
		SceneManager.LoadScene(0);
		// The persisted object's Animator plays the notice only once scene 0 is active.
		yield return new WaitUntil(() => SceneManager.GetActiveScene().buildIndex == 0);
		GetComponent<Animator>().Play("Disconnect");
    }
}
