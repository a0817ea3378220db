// The three scenes, built in code as the Unity scene files would hold them: each object is named
// after the field that references it (array items with their index appended). Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Kakera;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.LoadNow, which wakes no script until the whole build is done.
/// Fields set right after AddComponent are therefore in place before any Awake, and scripts then
/// wake in creation order.
/// </summary>
public static class Scenes
{
    static readonly string[] colours = { "RED", "BLUE", "GREEN", "YELLOW" };
    static readonly string[] menuLabels = { "Local Battle", "Online Battle", "Settings", "Shop", "Daily Spin", "Free Coins" };
    /// <summary>
    /// The woman sprites sit at indexes 3 to 5, the indexes given to indexAvatarWanita.
    /// </summary>
    static readonly Sprite[] avatars = new[] { "man0", "man1", "man2", "woman0", "woman1", "woman2" }.Select(n => Art(n)).ToArray();
    static readonly Sprite[] coins = { Art("coinGold", 16, 16), Art("coinSilver", 16, 16) };
    /// <summary>
    /// Both arrays hold the logo then the play button, so localizeAbleImg index i takes index i of
    /// either array.
    /// </summary>
    static readonly Sprite[] menuEnglish = { Art("logo_en"), Art("playButton_en") }, menuArabic = { Art("logo_ar"), Art("playButton_ar") };
    static readonly Sprite boardEnglish = Art("board_en"), boardArabic = Art("board_ar");

    /// <summary>
    /// Registration order is the build index: MainMenu is 0 and is the scene Boot loads, then Ludo
    /// is 1 and OnlineLudo is 2, both built by Game.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Ludo", Game);
        Engine.AddScene("OnlineLudo", Game);
    }

    /// <summary>
    /// Makes a blank texture of the given size, uses all of it with the pivot at the centre and 100
    /// pixels a unit; the name is what Host finds and prints sprites by.
    /// </summary>
    static Sprite Art(string name, int width = 64, int height = 64)
    {
        Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 100);
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// LoadNow wakes only scripts whose object is active in the hierarchy, so an object made
    /// inactive here keeps its own scripts and its children's asleep at load.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true, string tag = "Untagged") where T : Component =>
        Go(name, parent, active, tag).AddComponent<T>();

    static Text Txt(string name, Transform parent, string text = "", string tag = "Untagged")
    {
        Text t = Add<Text>(name, parent, true, tag);
        t.text = text;
        return t;
    }

    static Image Img(string name, Transform parent, Sprite sprite = null)
    {
        Image image = Add<Image>(name, parent);
        image.sprite = sprite;
        return image;
    }

    /// <summary>
    /// Items are named name0, name1 and so on, and callers read the index back from the last
    /// character with n[^1] - '0', which holds only for up to ten items: localizeAbleImg1 gives 1.
    /// </summary>
    static T[] Many<T>(string name, int count, Func<string, T> make) => Enumerable.Range(0, count).Select(i => make(name + i)).ToArray();

    // For the serialized fields a script keeps private.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    // Every scene: the camera with the touch effect, and the sounds.
    static void Common()
    {
        GameObject camera = Go("Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        GameObject effect = GameObject.Prefab("obj");
        effect.AddComponent<Image>().sprite = Art("touchEffect");
        camera.AddComponent<touchEffect>().obj = effect;
        // SoundManagerScript's Awake copies these two private fields to its statics, and since it
        // wakes only after the build, both are set by then.
        SoundManagerScript sound = Go("SoundManager").AddComponent<SoundManagerScript>();
        Set(sound, "buttonSound", Add<AudioSource>("buttonSound", sound.transform));
        Set(sound, "safeHouseSound", Add<AudioSource>("safeHouseSound", sound.transform));
    }

    static void MainMenu()
    {
        GameObject gslObject = Go("GSL");
        gslObject.AddComponent<Animator>();
        GSL gsl = gslObject.AddComponent<GSL>();
        gsl.playerAmount = 2;
        // The lists start empty rather than null, and the three opponent arrays match the three
        // opponent slots built under findMatchObj.
        gsl.playerLocalNames = new List<string>();
        gsl.playerTurns = colours.ToList();
        gsl.flags = new List<Sprite>();
        gsl.avatar = avatars.ToList();
        gsl.indexAvatarWanita = new List<int> { 3, 4, 5 };
        gsl.listNamaPria = new[] { "Ahmad", "Rizky", "Andi", "Hassan", "Omar" };
        gsl.listNamaWanita = new[] { "Fatimah", "Aisyah", "Siti", "Nur", "Layla" };
        gsl.opponentAvatar = new Sprite[3];
        gsl.opponentName = new string[3];
        gsl.opponentWinCount = new string[3];
        gsl.opponentLvl = new string[3];
        // The object must be named Unimgpicker, because the Android stub sends the picker's
        // OnComplete and OnFailure to the object found by that name.
        GameObject pickerObject = Go("Unimgpicker", gslObject.transform);
        PickerController picker = pickerObject.AddComponent<PickerController>();
        Set(picker, "imagePicker", pickerObject.AddComponent<Unimgpicker>());
        Set(gsl, "pc", picker);
        Add<Purchaser>("Shop", gslObject.transform).coinsID = new[] { "coins_1000", "coins_5000", "coins_12000" };

        // Common comes after GSL, so GSL is created, and woken, before the camera, the sounds and
        // the menu scripts.
        Common();
        ImageManager images = Go("ImageManager").AddComponent<ImageManager>();
        images.man = new List<Sprite>();
        images.woman = new List<Sprite>();
        string imagesUrl = Environment.GetEnvironmentVariable("IMAGES_URL");
        // IMAGES_URL, when set and not empty, replaces the private url, with a slash appended when
        // it lacks one; otherwise the field keeps its own value.
        if (!string.IsNullOrEmpty(imagesUrl)) Set(images, "url", imagesUrl.EndsWith("/") ? imagesUrl : imagesUrl + "/");
        Go("Ads").AddComponent<AdsIntegration>().gameId = "ludo-rewarded";

        Transform canvas = Go("Canvas").transform;
        GameObject menuObject = Go("MainMenu");
        MainMenuScript menu = menuObject.AddComponent<MainMenuScript>();
        menuObject.AddComponent<ShareApp>();
        menu.canvasAnim = canvas.gameObject.AddComponent<Animator>();
        menu.playersCol = colours.ToArray();
        menu.listNamaPria = new List<string>();
        // Builds six texts tagged totalLocalizeOnly, named translateAbleTxt0 to translateAbleTxt5
        // and holding the English labels in order.
        menu.translateAbleTxt = menuLabels.Select((label, i) => Txt("translateAbleTxt" + i, canvas, label, "totalLocalizeOnly")).ToArray();
        menu.localizeAbleImg = Many("localizeAbleImg", 2, n => Img(n, canvas, menuEnglish[n[^1] - '0']));
        menu.englishSprite = menuEnglish;
        menu.arabSprite = menuArabic;
        menu.coinTxt = Txt("coinTxt", canvas);
        menu.namaPlayerTxt = Txt("namaPlayerTxt", canvas, "", "notLocalizeable");
        menu.winMatchTxt = Txt("winMatchTxt", canvas);
        menu.lvlPlayerTxt = Txt("lvlPlayerTxt", canvas);
        menu.namaPlayerTxt1 = Txt("namaPlayerTxt1", canvas, "", "notLocalizeable");
        menu.winMatchTxt1 = Txt("winMatchTxt1", canvas);
        menu.lvlPlayerTxt1 = Txt("lvlPlayerTxt1", canvas);
        menu.coinTxtinBetMenu = Txt("coinTxtinBetMenu", canvas);
        menu.spinnerFreeTimeLeft = Txt("spinnerFreeTimeLeft", canvas);
        menu.avatarImgInMenu = Img("avatarImgInMenu", canvas);
        menu.flagInMenu = Img("flagInMenu", canvas);
        menu.soundToggle = Add<Toggle>("soundToggle", canvas);
        // These objects are built only to be found by name, since no field keeps them.
        Many("localizedObj", 2, n => Img(n, canvas, Art(n == "localizedObj0" ? "settings_en" : "settings_ar")));
        Set(Add<Rotator>("Rotator", canvas), "rotationVector", new Vector3(0, 0, 90));

        // The profile panel starts inactive, as do the later panels, so nothing under them wakes
        // at load.
        menu.changeProfilObj = Go("changeProfilObj", canvas, false);
        Transform profile = menu.changeProfilObj.transform;
        menu.namaPlayer = Add<InputField>("namaPlayer", profile);
        menu.avatarSr = Img("avatarSr", profile, avatars[0]);
        menu.nameWarning = Txt("nameWarning", profile);
        menu.nameWarning.enabled = false;
        menu.dropdown = Add<Dropdown>("dropdown", profile);
        menu.importedImgAvatarButton = Img("importedImgAvatarButton", profile);
        menu.importedImgAvatarButton.gameObject.SetActive(false);

        menu.chooseColor = Go("chooseColor", canvas, false);
        menu.LocalBattleMenu = Go("LocalBattleMenu", canvas, false);
        Transform local = menu.LocalBattleMenu.transform;
        menu.playerNamesTxt = Many("playerNamesTxt", 4, n => Add<InputField>(n, local));
        for (int i = 0; i < 4; i++) menu.playerNamesTxt[i].text = "Player " + (i + 1);
        // Toggle i of a colour is on when player slot i has that colour, so at start redT0,
        // blueT1, greenT2 and yellowT3 are on, giving one colour per slot.
        Toggle[] Toggles(string name, string colour) =>
            Many(name, 4, n => { Toggle t = Add<Toggle>(n, local); t.isOn = menu.playersCol[n[^1] - '0'] == colour; return t; });
        menu.redT = Toggles("redT", "RED");
        menu.blueT = Toggles("blueT", "BLUE");
        menu.greenT = Toggles("greenT", "GREEN");
        menu.yellowT = Toggles("yellowT", "YELLOW");
        menu.onlineBattleMenu = Many("onlineBattleMenu", 3, n => Go(n, canvas, false));

        menu.findMatchObj = Go("findMatchObj", canvas, false);
        menu.findMatchObj.AddComponent<Animator>();
        Transform findMatch = menu.findMatchObj.transform;
        menu.loadingTxt = Txt("loadingTxt", findMatch, "Finding Players...");
        menu.avatarFindMatch = Img("avatarFindMatch", findMatch);
        menu.avatarFindMatch.transform.position = new Vector3(0, -100);
        menu.opponentImg = Many("opponentImg", 3, n => Img(n, findMatch));
        // The formula x = 150 * i - 150 puts the three opponents at -150, 0 and 150, all at y 100,
        // with the player's avatar below them at y -100.
        for (int i = 0; i < 3; i++) menu.opponentImg[i].transform.position = new Vector3(150 * i - 150, 100);
        // Each kind gets three texts, each on its own inactive object, so they stay hidden until
        // shown.
        Text[] Hidden(string name, string tag = "Untagged") => Many(name, 3, n => { Text t = Txt(n, findMatch, "", tag); t.gameObject.SetActive(false); return t; });
        menu.opponentName = Hidden("opponentName", "notLocalizeable");
        menu.opponentWinCount = Hidden("opponentWinCount");
        menu.opponentLvl = Hidden("opponentLvl");
        // The chest keeps the Chest tag and a collider, so a touch line can report a contact with
        // it; chestPos is its transform, at y 300.
        GameObject chest = Go("Chest", findMatch, tag: "Chest");
        chest.AddComponent<Animator>();
        chest.AddComponent<BoxCollider2D>();
        chest.transform.position = new Vector3(0, 300);
        menu.chestPos = chest.transform;
        menu.coinSprites = coins;
        menu.coinPrefabs = GameObject.Prefab("coinPrefabs");
        menu.coinPrefabs.AddComponent<Image>();
        menu.coinPrefabs.AddComponent<BoxCollider2D>();
        menu.coinPrefabs.AddComponent<Targeter>().speed = 10;

        menu.wheelObj = Go("wheelObj", canvas, false);
        Transform wheelPanel = menu.wheelObj.transform;
        GameObject wheel = Go("Wheel", wheelPanel);
        wheel.AddComponent<Rigidbody2D>();
        wheel.AddComponent<HingeJoint2D>();
        Spin spin = wheel.AddComponent<Spin>();
        // Builds five segments, each named and given the rewardId Reward plus its value, such as
        // Reward500 worth 500, and each with a collider the arrow can touch.
        foreach (int value in new[] { 100, 250, 500, 1000, 2000 })
        {
            SpinnerReward reward = Add<SpinnerReward>("Reward" + value, wheel.transform);
            reward.gameObject.AddComponent<BoxCollider2D>();
            reward.rewardId = "Reward" + value;
            reward.value = value;
        }
        // The Arrow object with its collider is the rewardDetector, so a line touch Arrow
        // Reward500 hands each side the other's collider through OnTriggerEnter2D.
        spin.rewardDetector = Go("Arrow", wheelPanel, tag: "Arrow").AddComponent<BoxCollider2D>();
        spin.notifObj = Go("notifObj", wheelPanel, false);
        spin.rewardTxt = Txt("rewardTxt", spin.notifObj.transform);
        spin.timeLeftTxt = Txt("timeLeftTxt", wheelPanel);
        spin.spinBtn = Add<Button>("spinBtn", wheelPanel);
        spin.closeBtn = Add<Button>("closeBtn", wheelPanel);
        spin.parentWheel = Go("parentWheel", wheelPanel);
        spin.scriptThatReceiveReward = menu;
    }

    static void Game()
    {
        Common();
        GameScript game = Go("GameScript").AddComponent<GameScript>();
        // Builds one board image whose English and Arabic sprites sit at index 0 of the arrays
        // beside it.
        game.localizeAbleImg = new[] { Img("localizeAbleImg0", null, boardEnglish) };
        game.englishSprite = new[] { boardEnglish };
        game.arabSprite = new[] { boardArabic };
        foreach (string colour in new[] { "Red", "Green", "Yellow" })
        {
            foreach (string number in new[] { "I", "II", "III", "IV" })
            {
                GameObject token = Go(colour + "Player" + number, tag: "Pin");
                token.AddComponent(Type.GetType(colour + "Player" + number + "_Script, Game"));
                token.AddComponent<BoxCollider2D>();
            }
        }
        // Builds three block objects tagged blocks, each laying out its children in 45 by 45
        // cells.
        foreach (string name in new[] { "Block1", "Block2", "Safe House" })
        {
            GameObject block = Go(name, tag: "blocks");
            block.AddComponent<BoxCollider2D>();
            block.AddComponent<GridLayoutGroup>().cellSize = Vector2.one * 45;
            block.AddComponent<PinDetector>();
        }
        // The Border starts inactive, and its transformDeParent is a separate root object.
        Add<BorderTransform>("Border", null, false).transformDeParent = Go("transformDeParent").transform;
    }
}
