using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MatchTests
{
    const string FakeMatch = "MainMenu.setPlayersAmount 4|MainMenu.BetCoin 100|wait 25";

    // The search takes a random time, so a line is typed every half second for 20 seconds.
    static string Every(string lines) => string.Concat(Enumerable.Repeat("wait 0.5|" + lines + "|", 40));

    [Fact]
    public void LocalBattleSwapsColoursAndSetsTheTurns()
    {
        string people = Play.Host(Play.NewData(), "MainMenu.SetPlayer1 GREEN|MainMenu.playersCol|redT2.isOn|playerNamesTxt1.text Sari"
            + "|MainMenu.UseAI false|MainMenu.PlayWithAI 3|GSL.playerTurns|GSL.playerLocalNames|show|GameScript.enabled");
        Assert.Contains("MainMenu.playersCol = GREEN BLUE RED YELLOW", people);
        Assert.Contains("redT2.isOn = True", people);
        Assert.Contains("GSL.playerTurns = GREEN BLUE RED\n", people);
        Assert.Contains("GSL.playerLocalNames = Player 1 Sari Player 3 Player 4", people);
        Assert.Contains("scene: Ludo", people);
        Assert.Contains("GameScript.enabled = True", people);

        string ai = Play.Host(Play.NewData(), "MainMenu.UseAI true|MainMenu.PlayWithAI 2|GSL.playerTurns|GSL.Disconnect|wait 0.5"
            + "|MainMenu.SetPlayerColor BLUE|MainMenu.PlayWithAI 2|GSL.playerTurns|GSL.Disconnect|wait 0.5"
            + "|MainMenu.SetPlayerColor YELLOW|MainMenu.PlayWithAI 3|GSL.playerTurns");
        Assert.Contains("GSL.playerTurns = RED GREEN\n", ai);
        Assert.Contains("GSL.playerTurns = RED BLUE\n", ai);
        Assert.Contains("GSL.playerTurns = RED GREEN YELLOW\n", ai);
    }

    [Fact]
    public void FakeOnlineMatchTakesTheBetAndOpens()
    {
        string offline = Play.Host(Play.NewData(), "onlineBattleMenu2.SetActive true|MainMenu.BetCoin 100|onlineBattleMenu2.activeSelf|GSL.coins", "OFFLINE=1");
        Assert.Contains("Animator Canvas: Play NoInternetConnection", offline);
        Assert.Contains("onlineBattleMenu2.activeSelf = False", offline);
        Assert.Contains("GSL.coins = 5000", offline);

        string poor = Play.Host(Play.NewData(), "GSL.coins 100|MainMenu.BetCoin 500|findMatchObj.activeSelf|GSL.coins");
        Assert.Contains("findMatchObj.activeSelf = False\nGSL.coins = 100", poor);

        string output = Play.Host(Play.NewData(), "MainMenu.setPlayersAmount 4|MainMenu.BetCoin 500|coinTxt.text|"
            + Every("touch coinPrefabs(Clone) Chest") + "show|GSL.opponentName|GSL.fakeOnlineMode|GSL.useAI|GSL.playerColor|GSL.playerTurns");
        Assert.Contains("coinTxt.text = 4,500", output);
        Assert.Contains("Animator findMatchObj: SetTrigger 4Players", output);
        Assert.Contains("Animator Chest: SetTrigger coinInserted", output);
        Assert.Contains("scene: OnlineLudo", output);
        string[] names = Regex.Match(output, "GSL.opponentName = (.*)").Groups[1].Value.Split(' ');
        Assert.Equal(3, names.Distinct().Count());
        Assert.Contains("GSL.fakeOnlineMode = True\nGSL.useAI = True", output);
        Assert.Matches("GSL.playerColor = (RED|BLUE|GREEN|YELLOW)\nGSL.playerTurns = RED BLUE GREEN YELLOW", output);
    }

    [Fact]
    public void EveryColourCanBeDealtInFourPlayerGames()
    {
        string rounds = string.Concat(Enumerable.Repeat(FakeMatch + "|GSL.playerColor|GSL.Disconnect|wait 0.5|", 30));
        string output = Play.Host(Play.NewData(), rounds);
        foreach (string colour in new[] { "RED", "BLUE", "GREEN", "YELLOW" }) Assert.Contains("GSL.playerColor = " + colour, output);
    }

    [Fact]
    public void OpponentsShowDownloadedPortraitsWithoutRepeats()
    {
        string folder = Play.NewData();
        foreach (string file in new[] { "m0", "m1", "m2", "w0", "w1", "w2" }) System.IO.File.Copy(Play.Portrait, System.IO.Path.Combine(folder, file + ".png"));
        string output = Play.Host(Play.NewData(), "ImageManager.man|ImageManager.woman|MainMenu.setPlayersAmount 4|MainMenu.BetCoin 100|"
            + Every("ImageManager.manShowedImgIndex|ImageManager.womanShowedImgIndex") + "GSL.opponentAvatar", "IMAGES_URL=file://" + folder);
        Assert.Contains("ImageManager.man = 64×48 64×48 64×48\nImageManager.woman = 64×48 64×48 64×48", output);
        Assert.Contains("GSL.opponentAvatar = 64×48 64×48 64×48", output);
        string[] men = Regex.Matches(output, "r.manShowedImgIndex = (.*)").Last().Groups[1].Value.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        string[] women = Regex.Matches(output, "womanShowedImgIndex = (.*)").Last().Groups[1].Value.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(3, men.Distinct().Count() + women.Distinct().Count());
        Assert.Equal(3, men.Length + women.Length);

        string unreachable = Play.Host(Play.NewData(), "ImageManager.man|show", "IMAGES_URL=http://localhost:9/");
        Assert.Contains("ImageManager.man = \n", unreachable);
        Assert.Contains("coinTxt: 5,000", unreachable);
    }

    [Fact]
    public void FakeOnlineWinsPayAndRaiseTheLevel()
    {
        string data = Play.NewData();
        string output = Play.Host(data, FakeMatch + "|GSL.WinnerBet true|GSL.WinnerBet false|GSL.coins" + string.Concat(Enumerable.Repeat("|GSL.WinnerBet false", 10)));
        Assert.Contains("GSL.WinnerBet true = 300\nGSL.WinnerBet false = 100\nGSL.coins = 5300", output);
        string menu = Play.Host(data, "show|MainMenu.PlayWithAI 2|GSL.WinnerBet true|GSL.coins");
        Assert.Contains("lvlPlayerTxt: Level: 2", menu);
        Assert.Contains("winMatchTxt: Win: 12", menu);
        Assert.Contains("GSL.WinnerBet true = 0\nGSL.coins = 6300", menu);
    }

    [Fact]
    public void DisconnectReturnsToTheMenu()
    {
        string output = Play.Host(Play.NewData(), "MainMenu.PlayWithAI 2|GSL.Disconnect|wait 0.5|show");
        Assert.Matches("Animator GSL: Play Disconnect(.|\n)*scene: MainMenu", output);
    }

    [Fact]
    public void TokensBlocksAndBorderWorkInTheGameScene()
    {
        string output = Play.Host(Play.NewData(), "MainMenu.ChangeLanguage 0|wait 0.1|MainMenu.PlayWithAI 2|wait 0.1|localizeAbleImg0.sprite"
            + "|touch RedPlayerI GreenPlayerI|RedPlayerI.redPlayerI_ColName|touch RedPlayerI Block1|RedPlayerI.redPlayerI_ColName|RedPlayerI.parent|Block1.cellSize"
            + "|touch RedPlayerII Block1|touch GreenPlayerI Block1|Block1.cellSize|touch YellowPlayerI Block1|touch YellowPlayerII Block1|Block1.cellSize"
            + "|touch GreenPlayerIV Safe House|touch GreenPlayerIV Safe House|GreenPlayerIV.greenPlayerIV_ColName|Border.SetActive true|Border.parent|Border.localScale");
        Assert.Contains("localizeAbleImg0.sprite = board_ar", output);
        Assert.Contains("RedPlayerI.redPlayerI_ColName = none\n", output);
        Assert.Contains("RedPlayerI.redPlayerI_ColName = Block1\nRedPlayerI.parent = Block1\nBlock1.cellSize = (45.00, 45.00)", output);
        Assert.Contains("Block1.cellSize = (30.00, 30.00)", output);
        Assert.Contains("Block1.cellSize = (20.00, 20.00)", output);
        Assert.Single(Regex.Matches(output, "AudioSource.Play: safeHouseSound"));
        Assert.Contains("GreenPlayerIV.greenPlayerIV_ColName = Safe House", output);
        Assert.Contains("Border.parent = transformDeParent\nBorder.localScale = (1.15, 1.15, 1.15)", output);
    }
}
