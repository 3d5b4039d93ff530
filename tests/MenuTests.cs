/*
 * These tests check the main menu and the scenes it leads to, logging in through the login form
 * first. They cover the name, balance and role panels, each section's first question, the
 * how-to-play panel, logging out, the pause, resume and quit reports, the high score table and the
 * dropdown sample. Many checks read the server's request log, which prints each form field as
 * key=value in the order it was sent.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void MenuShowsTheUserTheBalanceAndTheRole()
    {
        LogIn("ayse", "123456");
        // ayse's 200 and the visible Logkayitlari depend on her balance and role in data.json.
        Assert.Equal(new[] { "TMP_Name: \"ayse\"", "TMP_Jeton: \"200\"", "AltPanel:", "Logkayitlari:" },
            new[] { "TMP_Name", "TMP_Jeton", "AltPanel", "Logkayitlari" }.Select(Screen));
        LogIn("mehmet", "654321");
        Assert.Equal("Logkayitlari: hidden", Screen("Logkayitlari"));
        PlayerPrefs.DeleteAll();
        // Without a saved login, the menu is expected to send the player back to the opening.
        Assert.Contains("scene: Acilis", Start("AnaMenu", "wait 0.1"));
    }

    [Theory]
    [InlineData("BenKimim 1", "BenKimim", "Ben Kimim")]
    [InlineData("KitapKurdu 2", "KitapKurdu", "Kitap Kurdu")]
    [InlineData("KahramaniBul 3", "KahramaniBul", "Kahramanı Bul")]
    [InlineData("Karisik 4", "Karisik", null)]
    public void SectionOpensItsQuestions(string click, string hangiOyun, string kategori)
    {
        LogIn("ayse", "123456");
        // The number after the section name is passed as the click's int argument.
        var output = Play("click " + click, "wait 0.2");
        Assert.Contains("scene: Sorular", output);
        Assert.Equal(hangiOyun, PlayerPrefs.GetString("HangiOyun"));
        var question = Asked();
        // Karisik takes any category, so the category is checked only for the other sections.
        Assert.True(kategori == null || question.kategori == kategori);
        // A Ben Kimim question plays its soru as a video URL and leaves the text empty.
        if (question.kategori == "Ben Kimim")
        {
            Assert.Contains("video: " + question.soru, output);
            Assert.EndsWith(" \"\"", Screen("TxtSoru"));
        }
        else Assert.Equal("TxtSoru: \"" + question.soru + "\"", Screen("TxtSoru"));
    }

    [Fact]
    public void HowToPlayOpensAndCloses()
    {
        LogIn("ayse", "123456");
        var output = Play("click HowToPlay");
        Assert.Equal(("pnlnasiloynanir:", "Pnlalt: hidden"), (Screen("pnlnasiloynanir"), Screen("Pnlalt")));
        output += Play("click CloseHowToPlay");
        Assert.Equal(("pnlnasiloynanir: hidden", "Pnlalt:"), (Screen("pnlnasiloynanir"), Screen("Pnlalt")));
        // These are server log lines, which appear in this output because the server and the game
        // share the console.
        Assert.Contains("durum=Acti name=ayse", output);
        Assert.Contains("durum=kapatti name=ayse", output);
    }

    [Fact]
    public void LogOutAsksThenLeavesForGood()
    {
        LogIn("ayse", "123456");
        // 0 opens the confirm panel, 2 closes it, and 1 logs out.
        Play("click OturumKapatma 0");
        Assert.Equal("Pnloturumkapatma:", Screen("Pnloturumkapatma"));
        Play("click OturumKapatma 2");
        Assert.Equal("Pnloturumkapatma: hidden", Screen("Pnloturumkapatma"));
        var output = Play("click OturumKapatma 1", "wait 0.1");
        Assert.Contains("durum=oturum name=ayse", output);
        Assert.Contains("scene: Giris", output);
        // Quit saves PlayerPrefs, so the next opening finds the logout and goes to Giris.
        Player.Quit();
        Assert.Contains("scene: Giris", Start("Acilis", "wait 2.5"));
    }

    [Fact]
    public void PauseResumeAndQuitReachTheServerInOrder()
    {
        LogIn("ayse", "123456");
        var output = Play("pause", "resume") + Capture(Player.Quit);
        Assert.Equal(new[] { "duraklatma", "devam", "kapanis" }, Regex.Matches(output, "durum=(\\w+)").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void HighScoresListEachSectionBestFirst()
    {
        LogIn("ayse", "123456");
        Play("click YuksekSkorlar", "wait 0.1");
        foreach (var (deger, kategori) in new[] { (0, "BenKimim"), (1, "KitapKurdu"), (2, "KahramaniBul"), (3, "Karisik") })
        {
            Play("click Skorgetir " + deger);
            // The scores are ordered like the server's puan query, so both agree on the top three,
            // ties included.
            var best = data.scores.Where(s => s.Kategori == kategori).OrderByDescending(s => s.puan).ToList();
            for (var i = 0; i < 3; i++)
            {
                // A missing row expects an empty name, because null concatenates as empty, and a
                // score of 0.
                Assert.Equal("TxtKullaniciadi" + (i + 1) + ": \"" + best.ElementAtOrDefault(i)?.kullanciadi + "\"", Screen("TxtKullaniciadi" + (i + 1)));
                Assert.Equal("TxtPuan" + (i + 1) + ": \"" + (best.ElementAtOrDefault(i)?.puan ?? 0) + "\"", Screen("TxtPuan" + (i + 1)));
            }
        }
        var output = Play("click AnaMenu");
        Assert.Contains("durum=yuksek name=ayse", output);
        Assert.Contains("scene: AnaMenu", output);
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrAsksForAChoice()
    {
        Start("DropdownSample", "type dropdownWithoutPlaceholder 2", "type dropdownWithPlaceholder 1", "click OnButtonClick");
        // Contains checks the whole output because Screen splits at line breaks and would cut this
        // two-line text.
        Assert.Contains("text: \"Selected values:\n2 - 1\"", Play("show"));
        Play("type dropdownWithPlaceholder -1", "click OnButtonClick");
        Assert.Equal("text: \"Error: Please make a selection\"", Screen("text"));
    }
}
