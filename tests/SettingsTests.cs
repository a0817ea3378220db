using Xunit;

public class SettingsTests
{
    [Fact]
    public void LanguageTranslatesTheMenuAndIsKept()
    {
        string data = Play.NewData();
        string output = Play.Host(data, "namaPlayer.text Shop|MainMenu.SaveProfil changeProfilObj|MainMenu.ChangeLanguage 0|wait 0.1|show|MainMenu.SetLObj1 localizedObj0|MainMenu.SetLObj2 localizedObj1"
            + "|localizedObj0.activeSelf|MainMenu.ChangeLanguage 1|wait 0.1|translateAbleTxt0.text|MainMenu.ChangeLanguage 3|wait 0.1|show|MainMenu.ChangeLanguage 2");
        Assert.Contains("translateAbleTxt0: معركة محلية", output);
        Assert.Contains("lvlPlayerTxt: المستوى: 1", output);
        Assert.Contains("winMatchTxt1: فوز: 0", output);
        Assert.Contains("localizeAbleImg0: [logo_ar]", output);
        Assert.Contains("namaPlayerTxt: Shop", output);
        Assert.Contains("localizedObj0.activeSelf = False", output);
        Assert.Contains("translateAbleTxt0.text = 本地对战", output);
        Assert.Contains("translateAbleTxt0: Local Battle", output);
        Assert.Contains("lvlPlayerTxt: Level: 1", output);
        Assert.Contains("localizeAbleImg0: [logo_en]", output);
        Assert.Contains("translateAbleTxt3: Winkel", Play.Host(data, "wait 0.1|show"));
    }

    [Fact]
    public void SoundOffSilencesTheButtonsAndIsKept()
    {
        string data = Play.NewData();
        string off = Play.Host(data, "MainMenu.UseSound false|buttonSound.enabled|MainMenu.PlayWithAI 2");
        Assert.Contains("buttonSound.enabled = False", off);
        Assert.DoesNotContain("AudioSource.Play", off);
        string again = Play.Host(data, "soundToggle.isOn|MainMenu.UseSound true|MainMenu.PlayWithAI 2");
        Assert.Contains("soundToggle.isOn = False", again);
        Assert.Contains("AudioSource.Play: buttonSound", again);
    }

    [Fact]
    public void BackKeyClosesAndStepsBackThroughMenus()
    {
        string output = Play.Host(Play.NewData(), "chooseColor.SetActive true|LocalBattleMenu.SetActive true|onlineBattleMenu2.SetActive true|key Escape"
            + "|chooseColor.activeSelf|LocalBattleMenu.activeSelf|onlineBattleMenu2.activeSelf|onlineBattleMenu0.activeSelf|onlineBattleMenu1.SetActive true|onlineBattleMenu0.SetActive false|key Escape|onlineBattleMenu0.activeSelf|onlineBattleMenu1.activeSelf");
        Assert.Contains("chooseColor.activeSelf = False\nLocalBattleMenu.activeSelf = False\nonlineBattleMenu2.activeSelf = False\nonlineBattleMenu0.activeSelf = True", output);
        Assert.Contains("onlineBattleMenu0.activeSelf = True\nonlineBattleMenu1.activeSelf = False", output);
    }

    [Fact]
    public void ShareRateLikeAndQuit()
    {
        string output = Play.Host(Play.NewData(), "MainMenu.ShareButton|MainMenu.RateButton|MainMenu.LikeButton|MainMenu.quit|show");
        Assert.Contains("startActivity: action=android.intent.action.SEND, type=text/plain, android.intent.extra.SUBJECT=New The Best Ludo Game!, android.intent.extra.TEXT=http://share.example/ludo Let's play together!", output);
        Assert.Contains("OpenURL: market://details?id=com.example.ludo", output);
        Assert.Contains("OpenURL: https://social.example/ludo-page/", output);
        Assert.Contains("AudioSource.Play: buttonSound\nApplication.Quit", output);
        Assert.DoesNotContain("scene:", output);
    }

    [Fact]
    public void TapLeavesATouchEffectAndRotatorsTurn()
    {
        string output = Play.Host(Play.NewData(), "Rotator.eulerAngles|wait 1|Rotator.eulerAngles|tap 120 340|obj(Clone).position|show|wait 2.5|show");
        Assert.Contains("obj(Clone).position = (120.00, 340.00, 10.00)", output);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "obj\\(Clone\\): \\[touchEffect\\]"));
        Assert.Contains("Rotator.eulerAngles = (0.00, 0.00, 3.00)", output);
        Assert.Contains("Rotator.eulerAngles = (0.00, 0.00, 94.50)", output);
    }
}
