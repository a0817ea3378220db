/*
 * Runs the Ludo game end to end and checks what it prints: each test gives Play.Host a data
 * folder, a script of steps joined by '|' and sometimes an environment setting such as OFFLINE=1
 * or IMAGES_URL, then searches the text that the run returns. A step that names a member with
 * nothing after it comes back in that text as "name = value", so the assertions read values
 * straight from it with Play.Shows, Assert.Contains or regular expressions. Two runs on one data
 * folder carry the saved coins, wins and level from the first run into the second.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// Sets four players, bets 100 coins and waits 25 seconds so the fake opponent search can end;
    /// tests append their own steps after it, each starting with '|'.
    /// </summary>
    const string FakeMatch = "MainMenu.setPlayersAmount 4|MainMenu.BetCoin 100|wait 25";

    // The search takes a random time, so a line is typed every half second for 25 seconds.
    static string Every(string lines) => string.Concat(Enumerable.Repeat("wait 0.5|" + lines + "|", 50));

    [Fact]
    public void LocalBattleSwapsColoursAndSetsTheTurns()
    {
        // GREEN is chosen for player 1 and the name Sari goes in the second name field; with three
        // players the turns take the first three colours of playersCol.
        string people = Play.Host(Play.NewData(), "MainMenu.SetPlayer1 GREEN|MainMenu.playersCol|redT2.isOn|playerNamesTxt1.text Sari"
            + "|MainMenu.UseAI false|MainMenu.PlayWithAI 3|GSL.playerTurns|GSL.playerLocalNames|show|GameScript.enabled");
        // The \n after RED makes sure that no fourth colour follows in the turns line.
        Play.Shows(people,
            "MainMenu.playersCol = GREEN BLUE RED YELLOW",
            "redT2.isOn = True",
            "GSL.playerTurns = GREEN BLUE RED\n",
            "GSL.playerLocalNames = Player 1 Sari Player 3 Player 4",
            "scene: Ludo",
            "GameScript.enabled = True");

        // GSL.Disconnect and a half-second wait bring the menu back before the next game, so each
        // PlayWithAI starts fresh: two players give RED GREEN by default, RED BLUE once BLUE is
        // chosen, and three players give RED GREEN YELLOW once YELLOW is chosen.
        string ai = Play.Host(Play.NewData(), "MainMenu.UseAI true|MainMenu.PlayWithAI 2|GSL.playerTurns|GSL.Disconnect|wait 0.5"
            + "|MainMenu.SetPlayerColor BLUE|MainMenu.PlayWithAI 2|GSL.playerTurns|GSL.Disconnect|wait 0.5"
            + "|MainMenu.SetPlayerColor YELLOW|MainMenu.PlayWithAI 3|GSL.playerTurns");
        Play.Shows(ai,
            "GSL.playerTurns = RED GREEN\n",
            "GSL.playerTurns = RED BLUE\n",
            "GSL.playerTurns = RED GREEN YELLOW\n");
    }

    [Fact]
    public void FakeOnlineMatchTakesTheBetAndOpens()
    {
        // With OFFLINE=1 the bet must not start a search or touch the 5000 starting coins.
        string offline = Play.Host(Play.NewData(), "onlineBattleMenu2.SetActive true|MainMenu.BetCoin 100|onlineBattleMenu2.activeSelf|GSL.coins", "OFFLINE=1");
        Play.Shows(offline,
            "Animator Canvas: Play NoInternetConnection",
            "onlineBattleMenu2.activeSelf = False",
            "GSL.coins = 5000");

        // A 500 bet against 100 coins opens no search and takes nothing.
        string poor = Play.Host(Play.NewData(), "GSL.coins 100|MainMenu.BetCoin 500|findMatchObj.activeSelf|GSL.coins");
        Assert.Contains("findMatchObj.activeSelf = False\nGSL.coins = 100", poor);

        // Betting 500 of 5000 leaves 4,500 on coinTxt; during the search a coin clone touches the
        // Chest every half second, which should fire the chest's coinInserted trigger.
        string output = Play.Host(Play.NewData(), "MainMenu.setPlayersAmount 4|MainMenu.BetCoin 500|coinTxt.text|"
            + Every("touch coinPrefabs(Clone) Chest") + "show|GSL.opponentName|GSL.fakeOnlineMode|GSL.useAI|GSL.playerColor|GSL.playerTurns");
        Play.Shows(output,
            "coinTxt.text = 4,500",
            "Animator findMatchObj: SetTrigger 4Players",
            "Animator Chest: SetTrigger coinInserted",
            "scene: OnlineLudo");
        // Three opponents must get three different names; splitting on spaces counts each name as
        // one word.
        string[] names = Regex.Match(output, "GSL.opponentName = (.*)").Groups[1].Value.Split(' ');
        Assert.Equal(3, names.Distinct().Count());
        Assert.Contains("GSL.fakeOnlineMode = True\nGSL.useAI = True", output);
        // The turn order stays RED BLUE GREEN YELLOW whatever colour the player is dealt.
        Assert.Matches("GSL.playerColor = (RED|BLUE|GREEN|YELLOW)\nGSL.playerTurns = RED BLUE GREEN YELLOW", output);
    }

    [Fact]
    public void EveryColourCanBeDealtInFourPlayerGames()
    {
        // Forty fake matches, each ended by a disconnect and a return to the menu; each of the
        // four colours must be dealt at least once across them.
        string rounds = string.Concat(Enumerable.Repeat(FakeMatch + "|GSL.playerColor|GSL.Disconnect|wait 0.5|", 40));
        string output = Play.Host(Play.NewData(), rounds);
        foreach (string colour in new[] { "RED", "BLUE", "GREEN", "YELLOW" }) Assert.Contains("GSL.playerColor = " + colour, output);
    }

    [Fact]
    public void OpponentsShowDownloadedPortraitsWithoutRepeats()
    {
        string folder = Play.NewData();
        // Three m files and three w files, all copies of Play.Portrait, go into the folder that
        // IMAGES_URL points at.
        foreach (string file in new[] { "m0", "m1", "m2", "w0", "w1", "w2" }) System.IO.File.Copy(Play.Portrait, System.IO.Path.Combine(folder, file + ".png"));
        string output = Play.Host(Play.NewData(), "ImageManager.man|ImageManager.woman|MainMenu.setPlayersAmount 4|MainMenu.BetCoin 100|"
            + Every("ImageManager.manShowedImgIndex|ImageManager.womanShowedImgIndex") + "GSL.opponentAvatar", "IMAGES_URL=file://" + folder);
        // 64×48 is the size of Play.Portrait, so each list holds three decoded copies, and the
        // three opponents show them.
        Play.Shows(output,
            "ImageManager.man = 64×48 64×48 64×48\nImageManager.woman = 64×48 64×48 64×48",
            "GSL.opponentAvatar = 64×48 64×48 64×48");
        // The leading r. stops this pattern from also matching womanShowedImgIndex; the last
        // printed line holds the final indices.
        string[] men = Regex.Matches(output, "r.manShowedImgIndex = (.*)").Last().Groups[1].Value.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        string[] women = Regex.Matches(output, "womanShowedImgIndex = (.*)").Last().Groups[1].Value.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        // Three indices in total with no repeat inside a list means one separate portrait for each
        // of the three opponents; RemoveEmptyEntries makes an empty list count as zero.
        Assert.Equal(3, men.Distinct().Count() + women.Distinct().Count());
        Assert.Equal(3, men.Length + women.Length);

        // Fewer portraits of a gender than opponents of it: the others keep their avatars.
        string few = Play.NewData();
        foreach (string file in new[] { "m0", "w0" }) System.IO.File.Copy(Play.Portrait, System.IO.Path.Combine(few, file + ".png"));
        // The match must still reach the game scene with only one portrait of each kind.
        Assert.Contains("scene: OnlineLudo", Play.Host(Play.NewData(), FakeMatch + "|show", "IMAGES_URL=file://" + few));

        // An address that does not answer leaves the man list empty, as the \n right after "="
        // shows, while the menu still shows the 5,000 coins.
        string unreachable = Play.Host(Play.NewData(), "ImageManager.man|show", "IMAGES_URL=http://localhost:9/");
        Play.Shows(unreachable,
            "ImageManager.man = \n",
            "coinTxt: 5,000");
    }

    [Fact]
    public void FakeOnlineWinsPayAndRaiseTheLevel()
    {
        string data = Play.NewData();
        // 5000 minus the 100 bet leaves 4900; a true result adds 300 and a false one 100, so the
        // coins reach 5300, and ten more false results follow.
        string output = Play.Host(data, FakeMatch + "|GSL.WinnerBet true|GSL.WinnerBet false|GSL.coins" + string.Concat(Enumerable.Repeat("|GSL.WinnerBet false", 10)));
        Assert.Contains("GSL.WinnerBet true = 300\nGSL.WinnerBet false = 100\nGSL.coins = 5300", output);
        // Same folder: 5300 plus ten times 100 gives 6300, the twelve results give Win: 12 and
        // Level 2, and a win in a plain AI game pays 0.
        string menu = Play.Host(data, "show|MainMenu.PlayWithAI 2|GSL.WinnerBet true|GSL.coins");
        Play.Shows(menu,
            "lvlPlayerTxt: Level: 2",
            "winMatchTxt: Win: 12",
            "GSL.WinnerBet true = 0\nGSL.coins = 6300");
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
        // The board sprite is checked after switching to language 0, and each touch places a token
        // on another object.
        string output = Play.Host(Play.NewData(), "MainMenu.ChangeLanguage 0|wait 0.1|MainMenu.PlayWithAI 2|wait 0.1|localizeAbleImg0.sprite"
            + "|touch RedPlayerI GreenPlayerI|RedPlayerI.redPlayerI_ColName|touch RedPlayerI Block1|RedPlayerI.redPlayerI_ColName|RedPlayerI.parent|Block1.cellSize"
            + "|touch RedPlayerII Block1|touch GreenPlayerI Block1|Block1.cellSize|touch YellowPlayerI Block1|touch YellowPlayerII Block1|Block1.cellSize"
            + "|touch GreenPlayerIV Safe House|touch GreenPlayerIV Safe House|GreenPlayerIV.greenPlayerIV_ColName|Border.SetActive true|Border.parent|Border.localScale");
        // The cell size shrinks with the tokens on Block1: one token gives 45, three give 30 and
        // five give 20.
        Play.Shows(output,
            "localizeAbleImg0.sprite = board_ar",
            "RedPlayerI.redPlayerI_ColName = none\n",
            "RedPlayerI.redPlayerI_ColName = Block1\nRedPlayerI.parent = Block1\nBlock1.cellSize = (45.00, 45.00)",
            "Block1.cellSize = (30.00, 30.00)",
            "Block1.cellSize = (20.00, 20.00)");
        // Touching the safe house twice must play its sound only once.
        Assert.Single(Regex.Matches(output, "AudioSource.Play: safeHouseSound"));
        Play.Shows(output,
            "GreenPlayerIV.greenPlayerIV_ColName = Safe House",
            "Border.parent = transformDeParent\nBorder.localScale = (1.15, 1.15, 1.15)");
    }
}
