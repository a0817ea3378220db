/*
 * Language, sound, the back key, the share, rate and like links, quitting, and the touch effect
 * are each driven through the host, and the language and sound choices are checked again in a
 * second run on the same folder.
 */
using Xunit;

public class SettingsTests
{
    [Fact]
    public void LanguageTranslatesTheMenuAndIsKept()
    {
        string data = Play.NewData();
        // A short wait follows each language change before anything is read. Index 0 shows the
        // Arabic texts and logo_ar while the player name Shop stays as typed, and with the two
        // objects registered, localizedObj0 is hidden. Index 1 shows the Chinese text, index 3
        // brings back the English texts and logo_en, and the run ends on index 2.
        string output = Play.Host(data, "namaPlayer.text Shop|MainMenu.SaveProfil changeProfilObj|MainMenu.ChangeLanguage 0|wait 0.1|show|MainMenu.SetLObj1 localizedObj0|MainMenu.SetLObj2 localizedObj1"
            + "|localizedObj0.activeSelf|MainMenu.ChangeLanguage 1|wait 0.1|translateAbleTxt0.text|MainMenu.ChangeLanguage 3|wait 0.1|show|MainMenu.ChangeLanguage 2");
        Play.Shows(output,
            "translateAbleTxt0: معركة محلية",
            "lvlPlayerTxt: المستوى: 1",
            "winMatchTxt1: فوز: 0",
            "localizeAbleImg0: [logo_ar]",
            "namaPlayerTxt: Shop",
            "localizedObj0.activeSelf = False",
            "translateAbleTxt0.text = 本地对战",
            "translateAbleTxt0: Local Battle",
            "lvlPlayerTxt: Level: 1",
            "localizeAbleImg0: [logo_en]");
        // In a new run the fourth text is Winkel, so the last language chosen, index 2, was kept.
        Assert.Contains("translateAbleTxt3: Winkel", Play.Host(data, "wait 0.1|show"));
    }

    [Fact]
    public void SoundOffSilencesTheButtonsAndIsKept()
    {
        string data = Play.NewData();
        // With sound off the button sound is disabled, and starting an AI game must play no
        // AudioSource at all.
        string off = Play.Host(data, "MainMenu.UseSound false|buttonSound.enabled|MainMenu.PlayWithAI 2");
        Assert.Contains("buttonSound.enabled = False", off);
        Assert.DoesNotContain("AudioSource.Play", off);
        // The toggle loads as off in the new run, and turning sound back on makes the button play
        // again.
        string again = Play.Host(data, "soundToggle.isOn|MainMenu.UseSound true|MainMenu.PlayWithAI 2");
        Play.Shows(again,
            "soundToggle.isOn = False",
            "AudioSource.Play: buttonSound");
    }

    [Fact]
    public void BackKeyClosesAndStepsBackThroughMenus()
    {
        // One Escape with three panels open closes all of them and shows onlineBattleMenu0. A
        // second Escape, from onlineBattleMenu1, steps back to menu 0 and hides menu 1.
        string output = Play.Host(Play.NewData(), "chooseColor.SetActive true|LocalBattleMenu.SetActive true|onlineBattleMenu2.SetActive true|key Escape"
            + "|chooseColor.activeSelf|LocalBattleMenu.activeSelf|onlineBattleMenu2.activeSelf|onlineBattleMenu0.activeSelf|onlineBattleMenu1.SetActive true|onlineBattleMenu0.SetActive false|key Escape|onlineBattleMenu0.activeSelf|onlineBattleMenu1.activeSelf");
        Play.Shows(output,
            "chooseColor.activeSelf = False\nLocalBattleMenu.activeSelf = False\nonlineBattleMenu2.activeSelf = False\nonlineBattleMenu0.activeSelf = True",
            "onlineBattleMenu0.activeSelf = True\nonlineBattleMenu1.activeSelf = False");
    }

    [Fact]
    public void ShareRateLikeAndQuit()
    {
        string output = Play.Host(Play.NewData(), "MainMenu.ShareButton|MainMenu.RateButton|MainMenu.LikeButton|MainMenu.quit|show");
        Play.Shows(output,
            "startActivity: action=android.intent.action.SEND, type=text/plain, android.intent.extra.SUBJECT=New The Best Ludo Game!, android.intent.extra.TEXT=http://share.example/ludo Let's play together!",
            "OpenURL: market://details?id=com.example.ludo",
            "OpenURL: https://social.example/ludo-page/",
            "AudioSource.Play: buttonSound\nApplication.Quit");
        // The trailing show must print no scene line, so nothing runs after quit.
        Assert.DoesNotContain("scene:", output);
    }

    [Fact]
    public void TapLeavesATouchEffectAndRotatorsTurn()
    {
        // The angle goes from 3 to 94.5 degrees around z, a turn of 91.5, across the one-second
        // wait.
        string output = Play.Host(Play.NewData(), "Rotator.eulerAngles|wait 1|Rotator.eulerAngles|tap 120 340|obj(Clone).position|show|wait 2.5|show");
        // The touch effect is placed at the tapped point, with z set to 10.
        Assert.Contains("obj(Clone).position = (120.00, 340.00, 10.00)", output);
        // The effect appears in only one of the two shows, so it is gone 2.5 seconds after the
        // tap.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "obj\\(Clone\\): \\[touchEffect\\]"));
        Play.Shows(output,
            "Rotator.eulerAngles = (0.00, 0.00, 3.00)",
            "Rotator.eulerAngles = (0.00, 0.00, 94.50)");
    }
}
