/*
 * Drives the main menu. On load it restores sound, profile, avatar, coins, level and flag from
 * PlayerPrefs and the shared GSL object, and it publishes itself as instance so AdsIntegration and
 * Purchaser can refresh the coin labels. Profile editing checks the name against GSL's opponent
 * name pools before it saves the name, avatar choice and flag. The online path expects
 * setPlayersAmount before BetCoin; BetCoin takes the stake and runs a coroutine that fills the
 * opponent slots with random avatars, names, wins and levels, then hands over to
 * GSL.gsl.FindMatch. The local path keeps player colors distinct, records names or AI mode in GSL
 * and loads the Ludo scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AutoLocalization;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {
    /// <summary>
    /// Static, so the value outlives this menu when the Ludo scene loads; setPlayersAmount and
    /// PlayWithAI both write it.
    /// </summary>
    public static int howManyPlayers; // how many player aviable in ludo scene
    /// <summary>
    /// Indexed by player slot 0 to 3 and kept free of duplicates by checkExistCol; PlayWithAI
    /// passes it to GSL.gsl.SetupTurns.
    /// </summary>
    public string[] playersCol; // player avatars color when in ludo scene
    [Space]
    public GameObject changeProfilObj;  // changing userprofile menu
    public GameObject chooseColor;  // player avatars color that shows in main menu
    public GameObject LocalBattleMenu;
    public GameObject findMatchObj;
    public GameObject wheelObj;
    public GameObject coinPrefabs;
    public GameObject[] onlineBattleMenu;
    public Text[] translateAbleTxt;
    public Text	coinTxt;    // coin that displayed in main menu
    public Text	namaPlayerTxt;  // player name tha displayed in main menu
    public Text	coinTxtinBetMenu;   // coin in bet menu
    public Text	loadingTxt; // displayed when searching for opponent in online play
    public Text	winMatchTxt;    // player win match count that displyed in main menu
    public Text	lvlPlayerTxt;   // player level that displayed in main menu
    public Text	winMatchTxt1;   // another menu
    public Text	namaPlayerTxt1; // another menu
    public Text	lvlPlayerTxt1; // another menu
    public Text	spinnerFreeTimeLeft;
    public Text	nameWarning;    // if player name is used
    public InputField[]	playerNamesTxt; // when playing Offline Battle
    public Image avatarSr;  // player sprite
    public Image	avatarImgInMenu;    // another avatarImg
    public Image	avatarFindMatch;    // another avatarImg
    public Image flagInMenu;
    public InputField	namaPlayer;
    public Toggle[]	redT;   // player in ludo scene whos color is red
    public Toggle[]	greenT; // player in ludo scene whos color is green
    public Toggle[]	blueT;
    public Toggle[]	yellowT;
    public Dropdown dropdown;
    public Transform chestPos;
    public Sprite[]	coinSprites;    // coin visualization when charging
    public Toggle	soundToggle;
    public Animator canvasAnim;

    /// <summary>
    /// FindObjectsOfType returns only active objects, so sources that are inactive at lookup or
    /// created afterwards are not switched by Awake or UseSound.
    /// </summary>
    AudioSource[] audios;   // sound that available in scene

    /// <summary>
    /// Copies of GSL's name pools that SaveProfil uses to reject a player name equal to an opponent
    /// name.
    /// </summary>
    public List<string>	listNamaPria;   // men name list
    List<string>	listNamaCewe;   // women name list
    public Image importedImgAvatarButton;               // img that displayed in avatarMenu to choose
    [Header("Opponent Data")]
    public Image[] opponentImg;
    public Text[] opponentName; // name text that displayed in online menu
    public Text[] opponentWinCount; // win count text that displayed in online menu
    public Text[] opponentLvl; // level text that displayed in online menu

    [Header("LOCALIZATION")]
    public Image[] localizeAbleImg;
    public Sprite[] englishSprite,
        arabSprite;
    /// <summary>
    /// Assigned in Start, not Awake, so a script that reads it before this Start runs sees null or
    /// an earlier menu's object.
    /// </summary>
    public static MainMenuScript instance;
    string tempInputTxt;    // for save temp inputField

    /// <summary>
    /// Slot 0 is filled by SetLObj1 and slot 1 by SetLObj2; CheckChoosedLanguage shows one and
    /// hides the other.
    /// </summary>
    GameObject[] localizedObj = new GameObject[2];         // localizedObj in settings

    private void Awake() {
        // useSound defaults to 1, so sound stays on until UseSound stores 0.
        int soundInt = PlayerPrefs.GetInt("useSound", 1);
        soundToggle.isOn = soundInt == 1;
        Camera.main.GetComponent<AudioListener>().enabled = soundToggle.isOn;

		audios = FindObjectsOfType<AudioSource>();
		foreach (AudioSource audioSource in audios) {
			audioSource.enabled = soundToggle.isOn;
		}
	}

    void Start() {
        instance = this;

        PlayerPrefs.DeleteKey("tomorrow"); // rest daily spin
        // GetInt returns 0 for an absent key, so a first launch opens the profile menu; SaveProfil
        // later writes 1.
        if (PlayerPrefs.GetInt("isRegistered") == 0) {
            changeProfilObj.SetActive(true);
        } else {
            // A stored photo path is reloaded into GSL.gsl.playerAvatar and shown on the
            // imported-avatar button; with useImportedImg set to 1, that button's sprite becomes
            // the avatar below.
            if (!string.IsNullOrEmpty(PlayerPrefs.GetString("photoPath"))) {
                GSL.gsl.playerAvatar = Kakera.PickerController.pc.LoadSpritePath(PlayerPrefs.GetString("photoPath"));
                importedImgAvatarButton.sprite = GSL.gsl.playerAvatar;
                importedImgAvatarButton.gameObject.SetActive(true);
            }
            namaPlayer.text = PlayerPrefs.GetString("playerName");
            // If avatarIndex was never stored, GetInt gives 0 and the first GSL avatar is used.
            avatarSr.sprite = PlayerPrefs.GetInt("useImportedImg") == 1 ? importedImgAvatarButton.sprite : GSL.gsl.avatar[PlayerPrefs.GetInt("avatarIndex")];
        }

        int winMatch = PlayerPrefs.GetInt("winMatch");
        // N0 formats with the current culture's grouping and no decimals; for example, 1234567
        // becomes 1,234,567 under a comma-grouping culture.
        coinTxt.text = GSL.gsl.coins.ToString("N0");
        winMatchTxt.text = "Win:".Convert() + " " + winMatch.ToString("N0");
        namaPlayerTxt.text = namaPlayer.text;
        avatarImgInMenu.sprite = avatarSr.sprite;
        avatarFindMatch.sprite = avatarImgInMenu.sprite;
        lvlPlayerTxt.text = "Level:".Convert() + " " + GSL.gsl.playerLvl;
        lvlPlayerTxt1.text = lvlPlayerTxt.text;
        namaPlayerTxt1.text = namaPlayerTxt.text;
        winMatchTxt1.text = winMatchTxt.text;
        // Each flag sprite becomes one option labelled with the sprite's name, so option indexes
        // line up with GSL.gsl.flags when the dropdown starts empty.
        foreach  (Sprite flag in GSL.gsl.flags) {
            dropdown.options.Add(new Dropdown.OptionData() { text = flag.name, image = flag });
        }
        int flagInt = PlayerPrefs.GetInt("indexFlag", -1);
        // Without a saved index, the dropdown starts at 117; SaveFlag then stores that value, so
        // later starts read it back.
        dropdown.value = flagInt == -1 ? 117 : flagInt;
        flagInMenu.sprite = GSL.gsl.flags[dropdown.value];
        SaveFlag();
    }

    public void LocalizeAll() {
        // Language index 0 selects arabSprite and any other index selects englishSprite; each loop
        // runs over the sprite array's length, so localizeAbleImg needs at least that many
        // entries.
        if (GSL.gsl.choosedLanguageIndex == 0) {
            for (int i = 0; i < arabSprite.Length; i++) {
                localizeAbleImg[i].sprite = arabSprite[i];
            }
        } else {
            for (int i = 0; i < englishSprite.Length; i++) {
                localizeAbleImg[i].sprite = englishSprite[i];
            }
        }
        // Rebuilds the same level and win labels that Start builds, reading the win count from
        // PlayerPrefs again.
        lvlPlayerTxt.text = "Level:".Convert() + " " + GSL.gsl.playerLvl;
        winMatchTxt.text = "Win:".Convert() + " " + PlayerPrefs.GetInt("winMatch").ToString("N0");
        lvlPlayerTxt1.text = lvlPlayerTxt.text;
        winMatchTxt1.text = winMatchTxt.text;
    }

    /// <summary>
    /// Persists the dropdown index and shows the matching flag; Start and SaveProfil call it after
    /// the dropdown is set.
    /// </summary>
    public void SaveFlag() {
        PlayerPrefs.SetInt("indexFlag", dropdown.value);
        flagInMenu.sprite = GSL.gsl.flags[dropdown.value];
    }

    /// <summary>
    /// AdsIntegration calls this after a free-gold reward and Purchaser calls it after a coin
    /// purchase; both coin labels are taken from GSL.gsl.coins.
    /// </summary>
    public void RefreshCoins() {
        coinTxt.text = GSL.gsl.coins.ToString("N0");
        coinTxtinBetMenu.text = coinTxt.text;
    }

    private void Update() {
        // Escape closes the color and local battle menus, then steps back one level in the online
        // menus.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            chooseColor.SetActive(false);
            LocalBattleMenu.SetActive(false);
            // Scans from the highest index down, so the deepest open online menu is the one
            // closed.
            for (int i = onlineBattleMenu.Length - 1; i >= 0; i--) {
                if (onlineBattleMenu[i].activeInHierarchy) {
                    onlineBattleMenu[i].SetActive(false);
                    // Index 2 steps back to 0 rather than 1: i drops to 1, so index 0 opens. From
                    // 3 the menu at index 2 opens, from 1 index 0 opens, and from 0 nothing opens.
                    if (i == 2) {
                        i--;
                    }
                    if (i - 1 >= 0) {
                        onlineBattleMenu[i - 1].SetActive(true); // go prev menu
                    }
                    // break limits each press to one menu.
                    break;
                }
            }
        }
    }

    public void CheckConnectionForOnlineMatch() {
        // internetReachability only reports whether a network route exists, not that any server
        // answers.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            // Unlike Update, this closes every active online menu, not just the highest one.
            for (int i = onlineBattleMenu.Length - 1; i >= 0; i--) {
                if (onlineBattleMenu[i].activeInHierarchy) {
                    onlineBattleMenu[i].SetActive(false);
                }
            }
            canvasAnim.Play("NoInternetConnection");
        }
    }

    #region choose player color
    public void SetPlayerColor(string color) {
        GSL.gsl.playerColor = color;
    }
    #endregion

    public void quit() { // EXIT GAME!!!
        SoundManagerScript.buttonAudioSource.Play();
        Application.Quit();
    }

    public void UseAI(bool isUsing) { // if player play local battle
        GSL.gsl.useAI = isUsing;
    }

    #region  change profile menu
    public void setTempTxt(string text) { // when input is edited
        tempInputTxt = text;
    }

    public void SaveTempInput(InputField inputField) { // for avatarMenu
        inputField.text = tempInputTxt;
    }

    public void SaveProfil(GameObject saveProfilMenu) {
        // The copy runs while listNamaPria is empty; once it holds names, later calls skip it, but
        // an empty GSL pool leaves it empty and the copy repeats.
        if (listNamaPria.Count == 0) { // it will only activety at first time
            listNamaPria = new List<string>();
            listNamaCewe = new List<string>();
            listNamaPria.AddRange(GSL.gsl.listNamaPria);
            listNamaCewe.AddRange(GSL.gsl.listNamaWanita);
        }
        // Only an empty string or a single space counts as a missing name; other whitespace passes
        // this check.
        if (namaPlayer.text == string.Empty || namaPlayer.text == " ") {
            nameWarning.enabled = true;
            nameWarning.text = "Name not inserted";
        } else if (listNamaCewe.Contains(namaPlayer.text) || listNamaPria.Contains(namaPlayer.text)) {
            nameWarning.enabled = true;
            nameWarning.text = "Name has been used!";
        } else {
            // With isRegistered set to 1, later Start calls skip the profile menu and load the
            // saved name and avatar.
            PlayerPrefs.SetInt("isRegistered", 1);
            PlayerPrefs.SetString("playerName", namaPlayer.text);
            // When an imported picture is chosen, avatarIndex is left as it was; otherwise the
            // index of the avatar now shown is stored for Start to reload.
            if (PlayerPrefs.GetInt("useImportedImg") == 1) {
                avatarSr.sprite = importedImgAvatarButton.sprite;
            } else {
                PlayerPrefs.SetInt("avatarIndex", GSL.gsl.indexSprite(avatarSr));
            }
            namaPlayerTxt.text = namaPlayer.text;
            avatarImgInMenu.sprite = avatarSr.sprite;
            namaPlayerTxt1.text = namaPlayerTxt.text;
            avatarFindMatch.sprite = avatarImgInMenu.sprite;
            flagInMenu.sprite = GSL.gsl.flags[dropdown.value];
            // SaveFlag also stores the dropdown index, so the flag choice is saved together with
            // the profile.
            SaveFlag();
            saveProfilMenu.SetActive(false);
        }
    }

    public void BrowseProfilPict() {
        // The callback runs once a picture has been picked; the stored path lets Start rebuild the
        // sprite through LoadSpritePath.
        Kakera.PickerController.pc.ShowPicker(() => { // browse image not working on Editor so create Build
            PlayerPrefs.SetString("photoPath", Kakera.PickerController.pc.lastTexturePath);
            // Builds a sprite over the whole texture, with a centered pivot and 100 pixels per
            // unit.
            GSL.gsl.playerAvatar = Sprite.Create(
                Kakera.PickerController.pc.lastTexture,
                new Rect(0, 0, Kakera.PickerController.pc.lastTexture.width, Kakera.PickerController.pc.lastTexture.height),
                new Vector2(0.5f, 0.5f), 100);
            // The shown avatar reverts to the stored built-in one; the new picture becomes the
            // avatar only through ChooseImportedSprite.
            avatarSr.sprite = GSL.gsl.avatar[PlayerPrefs.GetInt("avatarIndex")];
            importedImgAvatarButton.sprite = GSL.gsl.playerAvatar; // for checking when quit from settings
            importedImgAvatarButton.gameObject.SetActive(true);
        });
    }
    #region avatar picker
    public void ChooseImportedSprite() {
        // Sets the flag that SaveProfil and Start check, so the imported sprite is used instead of
        // avatarIndex.
        avatarSr.sprite = GSL.gsl.playerAvatar;
        PlayerPrefs.SetInt("useImportedImg", 1);
    }

    public void DontChooseImportedSprite() {
        // Clears the flag without changing avatarSr, so SaveProfil stores the index of whatever
        // avatar is shown.
        PlayerPrefs.SetInt("useImportedImg", 0);
    }
    #endregion
    #endregion

    #region online battleMenu

    /// <summary>
    /// Reads GSL.gsl.playerAmount for the trigger and for FindMatch, so setPlayersAmount must run
    /// first.
    /// </summary>
    public void BetCoin(int amount) {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            CheckConnectionForOnlineMatch();
            return;
        }
        if (GSL.gsl.coins >= amount) { // in this build its not make any coin server validation, so free online battle  :)   
            // Example: with 1,000 coins, a 500 bet leaves 500 and records bet 500; a bet equal to
            // the balance is allowed, and one above it does nothing.
            GSL.gsl.IncreaseCoins(-amount);
            GSL.gsl.bet = amount;

            coinTxt.text = GSL.gsl.coins.ToString("N0");
            onlineBattleMenu[1].SetActive(false);
            onlineBattleMenu[2].SetActive(false);

            findMatchObj.SetActive(true);
            // Any player amount other than 4, including 3, fires the 2Players trigger.
            findMatchObj.GetComponent<Animator>().SetTrigger(GSL.gsl.playerAmount == 4 ? "4Players" : "2Players");
            playOnline();
        }
    }

    /// <summary>
    /// Writes the count to GSL and to the static howManyPlayers, which outlives the scene.
    /// </summary>
    public void setPlayersAmount(int playerAmounts) {
        GSL.gsl.playerAmount = playerAmounts;
        howManyPlayers = playerAmounts;
    }

    public void playOnline() {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            CheckConnectionForOnlineMatch();
            return;
        }
        // GSL keeps a reference to the loading label for its own matchmaking coroutine.
        GSL.gsl.tempTxt = loadingTxt;
        StartCoroutine(FindMatch());
    }

    IEnumerator FindMatch() {
        // One slot per opponent, for example 3 in a four-player match; a slot exists only when
        // playerAmount is at least 2.
        GSL.gsl.opponentName = new string[GSL.gsl.playerAmount - 1];
        int curOpponent = 0;
        List<string>	tempNamaWanita = new List<string>();
        List<string>	tempNamaPria = new List<string>();
        // Each 0.15 s tick shows a random avatar in the current slot, and the slot locks only when
        // the roll below passes.
        do {
            int indexAvatar = Random.Range(0, GSL.gsl.avatar.Count);
            opponentImg[curOpponent].sprite = GSL.gsl.avatar[indexAvatar];
            // The threshold is itself random between 5 and 20, so a tick locks with about a 12.5%
            // chance on average, which is about 8 ticks or 1.2 s per opponent.
            if (Random.Range(0f, 100f) < Random.Range(5f, 20f)) {
                GSL.gsl.opponentAvatar[curOpponent] = GSL.gsl.avatar[indexAvatar];
                if (GSL.gsl.indexAvatarWanita.Contains(indexAvatar)) { // for female name
                    // Redraws until the name is unused in this match, so the pool needs more
                    // distinct names than there are opponents for the loop to end.
                    do {
                        opponentName[curOpponent].text = GSL.gsl.listNamaWanita[Random.Range(0, GSL.gsl.listNamaWanita.Length)];
                    } while (tempNamaWanita.Contains(opponentName[curOpponent].text)); // for prevents that use same name
                    tempNamaWanita.Add(opponentName[curOpponent].text);
                    // A picture from ImageManager replaces the avatar only when the manager exists
                    // and its woman list is longer than womanShowedImgIndex; SetOpponentSprite
                    // then overwrites the slot image and GSL's copy.
                    if (Random.Range(0, 101) >= 0 && ImageManager.ins && ImageManager.ins.woman.Count > ImageManager.ins.womanShowedImgIndex.Count) {
                        SetOpponentSprite(ImageManager.ins.GetPict(Jk.woman), curOpponent);
                    }
                } else {
                    do {
                        opponentName[curOpponent].text = GSL.gsl.listNamaPria[Random.Range(0, GSL.gsl.listNamaPria.Length)];
                    } while (tempNamaPria.Contains(opponentName[curOpponent].text)); // for prevents that use same name
                    tempNamaPria.Add(opponentName[curOpponent].text);
                    // The same rule applies with the man lists.
                    if (Random.Range(0, 101) >= 0 && ImageManager.ins && ImageManager.ins.man.Count > ImageManager.ins.manShowedImgIndex.Count) {
                        SetOpponentSprite(ImageManager.ins.GetPict(Jk.man), curOpponent);
                    }
                }
                GSL.gsl.opponentName[curOpponent] = opponentName[curOpponent].text;
                // The integer upper bound is exclusive, so the win count is 0 to 13.
                int winCount = Random.Range(0, 14);
                opponentWinCount[curOpponent].text = "Win:".Convert() + " " + winCount;
                GSL.gsl.opponentWinCount[curOpponent] = string.Empty + winCount;
                int opponentLvlVar = 1;
                // Subtracts 5, 10, 15 and so on until the count goes negative: 0 to 4 give level
                // 1, and 5 to 13 give level 2 (13 becomes 8, then -2).
                for (int j = 1; j < 50; j++) {
                    winCount -= j * 5;
                    if (winCount < 0) {
                        opponentLvlVar = j;
                        break;
                    }
                    opponentLvlVar = j;
                }
                opponentLvl[curOpponent].text = "Level:".Convert() + " " + opponentLvlVar;
                GSL.gsl.opponentLvl[curOpponent] = string.Empty + opponentLvlVar;
                opponentName[curOpponent].gameObject.SetActive(true);
                opponentWinCount[curOpponent].gameObject.SetActive(true);
                opponentLvl[curOpponent].gameObject.SetActive(true);
                curOpponent++;
            }
            yield return new WaitForSeconds(0.15f);
        } while (curOpponent < (GSL.gsl.playerAmount - 1));
        // Seven rounds 0.2 s apart send one coin from each opponent and one from the player toward
        // chestPos, and each coin is destroyed after 2 s.
        for (int i = 0; i < 7; i++) {
            for (int j = 0; j < (GSL.gsl.playerAmount - 1); j++) {
                GameObject tempObjx = Instantiate(coinPrefabs, opponentImg[j].transform);
                tempObjx.GetComponent<Image>().sprite = coinSprites[Random.Range(0, coinSprites.Length)];
                tempObjx.GetComponent<Targeter>().target = chestPos;
                Destroy(tempObjx, 2);
            }
            GameObject tempObj = Instantiate(coinPrefabs, avatarFindMatch.transform);
            tempObj.GetComponent<Image>().sprite = coinSprites[Random.Range(0, coinSprites.Length)];
            tempObj.GetComponent<Targeter>().target = chestPos;
            Destroy(tempObj, 2);
            yield return new WaitForSeconds(0.2f);
        }
        // After the last opponent locks, this makes 7 × 0.2 + 0.6 = 2 s before matchmaking
        // continues.
        yield return new WaitForSeconds(0.6f);
        // Started on GSL.gsl, so the coroutine belongs to that object rather than to this menu,
        // whose coroutines stop when it is deactivated or destroyed.
        GSL.gsl.StartCoroutine(GSL.gsl.FindMatch());
    }
    #endregion

    #region  localbattleMenu
    public void PlayWithAI(int howManyPlayerx) {
        SoundManagerScript.buttonAudioSource.Play();
        howManyPlayers = howManyPlayerx;
        GSL.gsl.fakeOnlineMode = false; // if player come from online bettMenu previously
        if (GSL.gsl.useAI == false) {
            GSL.gsl.playerLocalNames.Clear();
            GSL.gsl.SetupTurns(playersCol, howManyPlayerx);
            // Every name field is added in slot order, including fields beyond howManyPlayerx.
            for (int i = 0; i < playerNamesTxt.Length; i++) {
                GSL.gsl.playerLocalNames.Add(playerNamesTxt[i].text);
            }
        } else {
            GSL.gsl.SetupTurnsForAI(howManyPlayerx);
        }
        SceneManager.LoadScene("Ludo");
    }

    /// <summary>
    /// Each setter runs checkExistCol before writing, because the swap reads the slot's old color
    /// from playersCol.
    /// </summary>
    public void SetPlayer1(string value) {
        checkExistCol(0, value);
        playersCol[0] = value;
    }
    public void SetPlayer2(string value) {
        checkExistCol(1, value);
        playersCol[1] = value;
    }
    public void SetPlayer3(string value) {
        checkExistCol(2, value);
        playersCol[2] = value;
    }
    public void SetPlayer4(string value) {
        checkExistCol(3, value);
        playersCol[3] = value;
    }

    void checkExistCol(int index, string newColor) { // prevents players  have same color
        // Example: with RED, GREEN, BLUE, YELLOW, SetPlayer1("BLUE") gives slot 2 RED and turns on
        // redT[2], then slot 0 becomes BLUE; only the four uppercase names move a toggle.
        for (int i = 0; i < playersCol.Length; i++) {
            if (i == index) {
                continue;
            }
            if (playersCol[i] == newColor) {
                playersCol[i] = playersCol[index];
                if (playersCol[i] == "RED") {
                    redT[i].isOn = true;
                } else if (playersCol[i] == "GREEN") {
                    greenT[i].isOn = true;
                } else if (playersCol[i] == "BLUE") {
                    blueT[i].isOn = true;
                } else if (playersCol[i] == "YELLOW") {
                    yellowT[i].isOn = true;
                }
            }
        }
    }
    #endregion

    #region using plugins
    /// <summary>
    /// Needs a ShareApp component on this same object.
    /// </summary>
    public void ShareButton() {
        GetComponent<ShareApp>().shareText();
    }

    public void RateButton() {
        Application.OpenURL("market://details?id=com.example.ludo");
    }

    public void LikeButton() {
        Application.OpenURL("https://social.example/ludo-page/");
    }

    #endregion

    #region setting menu
    public void UseSound(bool isUse) {
		// Mutes through both the main camera's AudioListener and each cached AudioSource, and
		// stores the choice that Awake reads.
		Camera.main.GetComponent<AudioListener>().enabled = isUse;
		// The lookup runs only while the cache is null, so sources created after the first lookup
		// are not reached.
		if (audios == null) {
			audios = FindObjectsOfType<AudioSource>();
		}
		foreach ( AudioSource audioSource in audios ) {
			audioSource.enabled = isUse;
		}
        PlayerPrefs.SetInt("useSound", isUse ? 1 : 0);
    }
	#endregion

	public void GiveAds() {
    }

    #region online Battle Helper
    void SetOpponentSprite(Sprite downloadedSprite, int curOpponent) {
        opponentImg[curOpponent].sprite = downloadedSprite;
        // Writes the same sprite to GSL.gsl.opponentAvatar as to the slot image.
        GSL.gsl.opponentAvatar[curOpponent] = downloadedSprite;
        print(curOpponent);
    }
    #endregion

    #region localization
        public void ChangeLanguage(int index) {
            GSL.gsl.ChangeLanguage(index);
        }

        public void SetLObj1(GameObject obj) {
            localizedObj[0] = obj;
        }
        /// <summary>
        /// SetLObj1 must run first, since this setter applies the language state to both slots
        /// right away.
        /// </summary>
        public void SetLObj2(GameObject obj) {
            localizedObj[1] = obj;
            CheckChoosedLanguage();
        }

        void CheckChoosedLanguage() {
            // Index 0 shows the second object and hides the first, and any other index does the
            // reverse.
            if (GSL.gsl.choosedLanguageIndex == 0) {
                localizedObj[0].SetActive(false);
                localizedObj[1].SetActive(true);
            } else {
                localizedObj[1].SetActive(false);
                localizedObj[0].SetActive(true);
            }
        }
    #endregion
}
