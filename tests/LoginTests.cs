/*
 * These tests check the opening and login scenes by typed commands and printed lines. They cover
 * the opening's messages and where it goes by the saved login, the retry panel without a server,
 * panel switching, the registration field checks, registration itself, login by mail or by name,
 * and the return to the opening once the server stops. The accounts ayse with 123456 and mehmet
 * with 654321 must exist in data.json for these tests to pass.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LoginTests : Game
{
    [Fact]
    public void OpeningStepsThroughItsMessagesThenGoesByTheSavedLogin()
    {
        var output = Start("Acilis");
        // Each show is one frame, so 110 of them cover 2.2 s and catch every message while it is
        // on screen; Distinct keeps the first-seen order that the assertion compares.
        for (var i = 0; i < 110; i++) output += Play("show");
        Assert.Equal(new[] { "TextBilgi: \"Sunucuyla bağlantı kuruluyor…\"", "TextBilgi: \"Bilgileriniz kontrol ediliyor...\"",
            "TextBilgi: \"Sorular yükleniyor..\"", "TextBilgi: \"Oyun başlatılıyor...\"" }, Regex.Matches(output, "TextBilgi: .*").Select(m => m.Value).Distinct());
        Assert.Contains("butonproges: white fill 0.50", output);
        Assert.Contains("scene: Giris", output);

        PlayerPrefs.SetString("GirisDurumu", "aktif");
        PlayerPrefs.SetString("Mailbilgisi", "ayse@ornek.com");
        PlayerPrefs.SetString("Namebilgisi", "ayse");
        // "wait 2.5" is 125 frames, in which the opening must check the saved login with the
        // server.
        Assert.Contains("scene: AnaMenu", Start("Acilis", "wait 2.5"));

        // This mail belongs to no account, so the opening is expected to go to Giris and clear the
        // saved name.
        PlayerPrefs.SetString("Mailbilgisi", "yok@ornek.com");
        Assert.Contains("scene: Giris", Start("Acilis", "wait 2.5"));
        Assert.Equal("", PlayerPrefs.GetString("Namebilgisi"));
    }

    [Fact]
    public void OpeningWithoutTheServerOffersARetry()
    {
        // With the listener closed, requests fail as connection errors, which should show the
        // retry panel and leave the bar empty.
        ServerDown();
        Start("Acilis");
        // A line of just "Name:" means the object is active and shows no text.
        Assert.Equal("Panelinternetyok:", Screen("Panelinternetyok"));
        Assert.Equal("butonproges: white fill 0.00", Screen("butonproges"));
        ServerUp();
        Assert.Contains("scene: Giris", Play("click TekrarDene", "wait 2.5"));
    }

    [Fact]
    public void PanelsShowAndGeriDonEmptiesEverything()
    {
        Start("Giris", "click KayitOlEkrani", "type InputMail ab", "click MailKontrol");
        Assert.Equal("KayıtOlPaneli:", Screen("KayıtOlPaneli"));
        Assert.Equal("GirisPaneli: hidden", Screen("GirisPaneli"));
        Play("click GeriDon", "click GirisYapEkrani", "type GirisyapInputMail ayse", "click GirisYap", "click GeriDon");
        Assert.Equal("GirisPaneli:", Screen("GirisPaneli"));
        Assert.Equal("GirisYapPaneli: hidden", Screen("GirisYapPaneli"));
        foreach (var name in new[] { "InputMail", "kayitolmail", "GirisyapInputMail", "GirisYaptxt" }) Assert.Equal(name + ": \"\"", Screen(name));
    }

    [Fact]
    public void RegistrationChecksEachField()
    {
        Start("Giris", "click KayitOlEkrani");
        // Two malformed mails and one already registered mail are tried, and each must keep the
        // tick hidden.
        foreach (var mail in new[] { "ab", "abcd", "ayse@ornek.com" })
        {
            Play("type InputMail " + mail, "click MailKontrol");
            Assert.StartsWith(mail == "ayse@ornek.com" ? "kayitolmail: \"Bu mail adresi" : "kayitolmail: \"Lütfen geçerli", Screen("kayitolmail"));
            Assert.Equal("kayitolbtnmail: hidden", Screen("kayitolbtnmail"));
        }
        Play("type InputName ab", "click NameKontrol");
        Assert.StartsWith("kayitolkullaniciadi: \"Lütfen en az 3", Screen("kayitolkullaniciadi"));
        Play("type InputName mehmet", "click NameKontrol");
        Assert.StartsWith("kayitolkullaniciadi: \"Bu ad farklı", Screen("kayitolkullaniciadi"));
        Play("type InputSifre 123", "click SifreKontrol", "type InputSifreTekrar 124", "click SifreKontrolTekrar");
        Assert.StartsWith("kayitolsifre: \"Girmiş olduğunuz şifre 6 haneli", Screen("kayitolsifre"));
        Assert.StartsWith("kayitolsifretekrar: \"Girmiş olduğunuz şifreler birbirleriyle eşleşmiyor", Screen("kayitolsifretekrar"));
        // Matching passwords must still fail the six-digit check, so that error must stay.
        Play("type InputSifreTekrar 123", "click SifreKontrolTekrar", "click SifreKontrol");
        Assert.StartsWith("kayitolsifre: \"Girmiş olduğunuz şifre 6 haneli", Screen("kayitolsifre"));
        Play("type InputMail yeni@ornek.com", "click MailKontrol", "type InputName yeni", "click NameKontrol",
            "type InputSifre 123456", "click SifreKontrol", "type InputSifreTekrar 123456", "click SifreKontrolTekrar");
        foreach (var tick in new[] { "kayitolbtnmail", "kayitolbtnkullaniciadi", "kayitolbtnsifre", "kayitolbtnsifretekrar" }) Assert.Equal(tick + ":", Screen(tick));
    }

    [Fact]
    public void RegisterMakesTheAccountAndOpensTheMenu()
    {
        var output = Start("Giris", "click KayitOlEkrani", "type InputMail yeni@ornek.com", "click MailKontrol", "type InputName yeni", "click NameKontrol",
            "type InputSifre 123456", "click SifreKontrol", "type InputSifreTekrar 123456", "click SifreKontrolTekrar", "click Kayitol", "wait 0.2");
        Assert.Contains("scene: AnaMenu", output);
        Assert.Equal(("aktif", "yeni@ornek.com", "yeni"), (PlayerPrefs.GetString("GirisDurumu"), PlayerPrefs.GetString("Mailbilgisi"), PlayerPrefs.GetString("Namebilgisi")));
        // The 100 is what a new account gets, which is data.json's startBalance passed on by the
        // server's kayit.
        Assert.Equal("TMP_Jeton: \"100\"", Screen("TMP_Jeton"));
    }

    [Fact]
    public void LogInWithMailOrNameSavesBoth()
    {
        Start("Giris", "click GirisYapEkrani", "type GirisyapInputMail ayse", "click GirisYap");
        // A name with no password is expected to give the message asking for every field.
        Assert.Equal("GirisYaptxt: \"Lütfen tüm alanları eksiksiz doldurunuz\"", Screen("GirisYaptxt"));
        Play("type GirisYapInputSifre 000000", "click GirisYap", "wait 0.1");
        Assert.StartsWith("GirisYaptxt: \"Girmiş olduğunuz kullanıcı adı veya şifreniz yanlış", Screen("GirisYaptxt"));
        // The same wrong password with a mail gives the mail wording instead of the name wording.
        Play("type GirisyapInputMail ayse@ornek.com", "click GirisYap", "wait 0.1");
        Assert.StartsWith("GirisYaptxt: \"Girmiş olduğunuz mail veya şifreniz yanlış", Screen("GirisYaptxt"));
        foreach (var mailorname in new[] { "mehmet", "mehmet@ornek.com" })
        {
            // PlayerPrefs is cleared each round, so the saved values must come from this login,
            // where the server answers with the other of name and mail.
            PlayerPrefs.DeleteAll();
            LogIn(mailorname, "654321");
            Assert.Equal(("mehmet", "mehmet@ornek.com"), (PlayerPrefs.GetString("Namebilgisi"), PlayerPrefs.GetString("Mailbilgisi")));
            Assert.Equal("TMP_Name: \"mehmet\"", Screen("TMP_Name"));
        }
    }

    [Fact]
    public void EveryScreenGoesBackToTheOpeningWhenTheServerGoesAway()
    {
        // The test logs in first so that a saved login exists when each scene starts.
        LogIn("ayse", "123456");
        foreach (var scene in new[] { "Giris", "AnaMenu", "Sorular", "YuksekSkorlar" })
        {
            Start(scene, "wait 0.2");
            ServerDown();
            // "wait 5" is 250 frames, the time each scene gets to notice that the server is gone.
            Assert.Contains("scene: Acilis", Play("wait 5"));
            ServerUp();
        }
    }
}
