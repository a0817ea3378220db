using Xunit;

public class ProfileTests
{
    [Fact]
    public void NewPlayerStartsAtTheMenuWithTheProfileOpen()
    {
        string data = Play.NewData();
        string first = Play.Host(data, "show|changeProfilObj.activeSelf|namaPlayer.text Budi|MainMenu.SaveProfil changeProfilObj");
        Assert.Contains("scene: MainMenu", first);
        Assert.Contains("coinTxt: 5,000", first);
        Assert.Contains("lvlPlayerTxt: Level: 1", first);
        Assert.Contains("changeProfilObj.activeSelf = True", first);

        string second = Play.Host(data, "show|changeProfilObj.activeSelf");
        Assert.Contains("namaPlayerTxt: Budi", second);
        Assert.Contains("changeProfilObj.activeSelf = False", second);
    }

    [Fact]
    public void ProfileRefusesEmptyAndTakenNamesAndKeepsAGoodOne()
    {
        string data = Play.NewData();
        string output = Play.Host(data, "MainMenu.SaveProfil changeProfilObj|nameWarning.text|namaPlayer.text  |MainMenu.SaveProfil changeProfilObj|nameWarning.text"
            + "|namaPlayer.text Fatimah|MainMenu.SaveProfil changeProfilObj|nameWarning.text|changeProfilObj.activeSelf"
            + "|MainMenu.setTempTxt Citra|MainMenu.SaveTempInput namaPlayer|avatarSr.sprite woman1|MainMenu.SaveProfil changeProfilObj|show|changeProfilObj.activeSelf");
        Assert.Equal(2, output.Split("nameWarning.text = Name not inserted").Length - 1);
        Assert.Contains("nameWarning.text = Name has been used!\nchangeProfilObj.activeSelf = True", output);
        Assert.Contains("namaPlayerTxt: Citra", output);
        Assert.Contains("namaPlayerTxt1: Citra", output);
        Assert.Contains("changeProfilObj.activeSelf = False", output);

        string again = Play.Host(data, "show|changeProfilObj.activeSelf");
        Assert.Contains("namaPlayerTxt: Citra", again);
        Assert.Contains("avatarImgInMenu: [woman1]", again);
        Assert.Contains("changeProfilObj.activeSelf = False", again);
    }

    [Fact]
    public void ChosenFlagIsShownAndKept()
    {
        string data = Play.NewData();
        string output = Play.Host(data, "dropdown.options|dropdown.value 2|MainMenu.SaveFlag|show");
        Assert.Contains("dropdown.options = China Indonesia Malaysia Netherlands Saudi Arabia United Kingdom", output);
        Assert.Contains("flagInMenu: [Malaysia]", output);
        Assert.Contains("flagInMenu: [Malaysia]", Play.Host(data, "show"));
    }

    [Fact]
    public void GalleryPictureBecomesTheAvatar()
    {
        string data = Play.NewData();
        string nothing = Play.Host(data, "MainMenu.BrowseProfilPict|importedImgAvatarButton.activeSelf");
        Assert.Contains("No image was picked", nothing);
        Assert.Contains("importedImgAvatarButton.activeSelf = False", nothing);

        string picked = Play.Host(data, "MainMenu.BrowseProfilPict|show|MainMenu.ChooseImportedSprite|namaPlayer.text Citra|MainMenu.SaveProfil changeProfilObj",
            "GALLERY_IMAGE=" + Play.Portrait);
        Assert.Contains("importedImgAvatarButton: [64×48]", picked);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(data, "unimgpicker")));

        Assert.Contains("avatarImgInMenu: [64×48]", Play.Host(data, "show"));
        Play.Host(data, "MainMenu.DontChooseImportedSprite");
        Assert.Contains("avatarImgInMenu: [man0]", Play.Host(data, "show"));
    }
}
