/*
 * Each test drives the console host through Play.Host on a new data folder, then usually starts
 * the host again on the same folder, so the second run sees only what the first one stored. Lines
 * that set a value and call a MainMenu method act as the player, a bare name prints "name =
 * value", and "show" prints the screen as "name: value" lines.
 */
using Xunit;

public class ProfileTests
{
    [Fact]
    public void NewPlayerStartsAtTheMenuWithTheProfileOpen()
    {
        string data = Play.NewData();
        // A new player starts on the main menu with 5,000 coins, level 1 and the profile panel
        // open, and saves the name Budi before exiting.
        string first = Play.Host(data, "show|changeProfilObj.activeSelf|namaPlayer.text Budi|MainMenu.SaveProfil changeProfilObj");
        Play.Shows(first,
            "scene: MainMenu",
            "coinTxt: 5,000",
            "lvlPlayerTxt: Level: 1",
            "changeProfilObj.activeSelf = True");

        // The same folder is used, so the saved name is loaded and the profile panel now starts
        // closed.
        string second = Play.Host(data, "show|changeProfilObj.activeSelf");
        Play.Shows(second,
            "namaPlayerTxt: Budi",
            "changeProfilObj.activeSelf = False");
    }

    [Fact]
    public void ProfileRefusesEmptyAndTakenNamesAndKeepsAGoodOne()
    {
        string data = Play.NewData();
        string output = Play.Host(data, "MainMenu.SaveProfil changeProfilObj|nameWarning.text|namaPlayer.text  |MainMenu.SaveProfil changeProfilObj|nameWarning.text"
            + "|namaPlayer.text Fatimah|MainMenu.SaveProfil changeProfilObj|nameWarning.text|changeProfilObj.activeSelf"
            + "|MainMenu.setTempTxt Citra|MainMenu.SaveTempInput namaPlayer|avatarSr.sprite woman1|MainMenu.SaveProfil changeProfilObj|show|changeProfilObj.activeSelf");
        // Splitting on the warning gives one more piece than it has matches, so this checks that
        // the warning appears exactly twice: once for a name that was never typed, and once for
        // the blank one.
        Assert.Equal(2, output.Split("nameWarning.text = Name not inserted").Length - 1);
        // The two expected lines are joined with a newline, so the panel must still be open right
        // after Fatimah is refused.
        Play.Shows(output,
            "nameWarning.text = Name has been used!\nchangeProfilObj.activeSelf = True",
            "namaPlayerTxt: Citra",
            "namaPlayerTxt1: Citra",
            "changeProfilObj.activeSelf = False");

        // A new process proves that the name Citra, set through the temp text rather than typed,
        // and the woman1 avatar were both written to the data folder.
        string again = Play.Host(data, "show|changeProfilObj.activeSelf");
        Play.Shows(again,
            "namaPlayerTxt: Citra",
            "avatarImgInMenu: [woman1]",
            "changeProfilObj.activeSelf = False");
    }

    [Fact]
    public void ChosenFlagIsShownAndKept()
    {
        string data = Play.NewData();
        // Value 2 selects the third option, so with China at 0 and Indonesia at 1 the flag is
        // Malaysia.
        string output = Play.Host(data, "dropdown.options|dropdown.value 2|MainMenu.SaveFlag|show");
        Play.Shows(output,
            "dropdown.options = China Indonesia Malaysia Netherlands Saudi Arabia United Kingdom",
            "flagInMenu: [Malaysia]");
        Assert.Contains("flagInMenu: [Malaysia]", Play.Host(data, "show"));
    }

    [Fact]
    public void GalleryPictureBecomesTheAvatar()
    {
        string data = Play.NewData();
        // Play.Host removes GALLERY_IMAGE from the environment, so browsing picks nothing and the
        // imported-avatar button stays hidden.
        string nothing = Play.Host(data, "MainMenu.BrowseProfilPict|importedImgAvatarButton.activeSelf");
        Play.Shows(nothing,
            "No image was picked",
            "importedImgAvatarButton.activeSelf = False");

        // With GALLERY_IMAGE pointing at portrait.png beside the test binaries, the picked picture
        // is shown by its size, 64×48.
        string picked = Play.Host(data, "MainMenu.BrowseProfilPict|show|MainMenu.ChooseImportedSprite|namaPlayer.text Citra|MainMenu.SaveProfil changeProfilObj",
            "GALLERY_IMAGE=" + Play.Portrait);
        Assert.Contains("importedImgAvatarButton: [64×48]", picked);
        // The picked image leaves an unimgpicker entry in the data folder, and the later runs load
        // the imported avatar from that folder.
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(data, "unimgpicker")));

        Assert.Contains("avatarImgInMenu: [64×48]", Play.Host(data, "show"));
        Play.Host(data, "MainMenu.DontChooseImportedSprite");
        // After DontChooseImportedSprite, the next run falls back to the man0 avatar.
        Assert.Contains("avatarImgInMenu: [man0]", Play.Host(data, "show"));
    }
}
