/*
 * xUnit tests that drive the quiz scene through the Game base class. Each test logs in, enters a
 * round, and then scripts clicks and waits with Play. It then checks the on-screen widget text
 * returned by Screen, the emitted output lines, and the coin balance shown on the main menu. The
 * expected balances assume a starting balance of 200 coins for the account used in most tests.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuizTests : Game
{
    void Round(string mailorname, string sifre)
    {
        LogIn(mailorname, sifre);
        Play("click KitapKurdu 2", "wait 0.2");
    }

    /// <summary>
    /// Reads the remaining time from the widget text by taking what sits between the first pair of
    /// quotes and parsing it with the invariant culture, so a decimal point parses the same on
    /// every locale.
    /// </summary>
    float Sure() => float.Parse(Screen("txtsure").Split('"')[1], CultureInfo.InvariantCulture);

    [Fact]
    public void CleanRoundEarnsFiveHundredMoreAndIsStored()
    {
        Round("ayse", "123456");
        // The bounds are 39 to 40 rather than exactly 40 because a 0.2 second wait has already
        // elapsed.
        Assert.InRange(Sure(), 39f, 40f);
        var asked = new HashSet<Question>();
        var output = "";
        for (var i = 0; i < 3; i++)
        {
            var right = Right();
            asked.Add(Asked());
            output += Play("click Kontrol " + right);
            Assert.Contains("sound: dogruSesi", output);
            Assert.Contains("green", Screen("Btn" + Option(right)));
            output += Play("wait 2.1");
        }
        // Set equality after three answers shows the category holds exactly these three questions
        // and none was asked twice.
        Assert.Equal(data.questions.Where(q => q.kategori == "Kitap Kurdu").ToHashSet(), asked);
        Assert.Equal("Texthatamesajı: \"Tebrikler Bütün Sorulara Doğru Cevap Verdiniz.\"", Screen("Texthatamesajı"));
        // Each right answer is worth 20, giving a score of 60. The coins earned are 515, which is
        // a quarter of the score (15) plus 500.
        Assert.Equal(new[] { "textdsorusayisi: \"3\"", "textdSkor: \"60\"", "textdkazanilanjeton: \"515\"" },
            new[] { "textdsorusayisi", "textdSkor", "textdkazanilanjeton" }.Select(Screen));
        Assert.Contains("unity=puanKaydetme name=ayse Skor=60", output);
        Assert.Contains("scene: AnaMenu", Play("click GoHome", "wait 0.1"));
        // The balance is 200 plus the 515 earned.
        Assert.Equal("TMP_Jeton: \"715\"", Screen("TMP_Jeton"));
    }

    [Fact]
    public void WrongAnswerLosesAndCreditsAQuarterOfTheScore()
    {
        Round("ayse", "123456");
        Play("click Kontrol " + Right(), "wait 2.1");
        var right = Right();
        // This maps 1, 2, 3 and 4 to 2, 3, 4 and 1, so the result is a valid option that always
        // differs from the right one. For example, right = 4 gives wrong = 1.
        var wrong = right % 4 + 1;
        Assert.Contains("sound: yanlisSesi", Play("click Kontrol " + wrong));
        Assert.Contains("red", Screen("Btn" + Option(wrong)));
        Assert.Contains("green", Screen("Btn" + Option(right)));
        Play("wait 2.1");
        // One right answer scores 20, and a quarter of that is 5, so the menu balance becomes 205.
        Assert.Equal(new[] { "Texthatamesajı: \"Kaybettiniz!\"", "textdSkor: \"20\"", "textdkazanilanjeton: \"5\"" },
            new[] { "Texthatamesajı", "textdSkor", "textdkazanilanjeton" }.Select(Screen));
        Play("click GoHome", "wait 0.1");
        Assert.Equal("TMP_Jeton: \"205\"", Screen("TMP_Jeton"));
    }

    [Fact]
    public void TimeRunsOutAfterFortySecondsRedInTheLastTen()
    {
        Round("ayse", "123456");
        // After 29 seconds the bar is still green. After 31 seconds, with under ten left, it has
        // turned red.
        var output = Play("wait 29");
        Assert.StartsWith("imgSure: green", Screen("imgSure"));
        Play("wait 2");
        Assert.StartsWith("imgSure: red", Screen("imgSure"));
        output += Play("wait 9.1");
        // Past 40 seconds the answers are disabled, but the game-over panel only appears about
        // three seconds later.
        Assert.StartsWith("BtnA: disabled", Screen("BtnA"));
        output += Play("wait 2.9");
        Assert.Equal(new[] { "Texthatamesajı: \"Süre Doldu\"", "textdSkor: \"0\"", "PanelGameOver:" },
            new[] { "Texthatamesajı", "textdSkor", "PanelGameOver" }.Select(Screen));
        // A timed-out round must not store a score.
        Assert.DoesNotContain("puanKaydetme", output);
    }

    [Fact]
    public void EachJokerDoesItsPartAndIsCharged()
    {
        Round("ayse", "123456");
        var right = Right();
        var output = Play("click SozUstasi", "click SarinIlhami");
        foreach (var n in new[] { 1, 2, 3, 4 })
            Assert.Equal(n == right, Screen("Cevap" + Option(n)) != "Cevap" + Option(n) + ": \"\"");
        var sure = Sure();
        output += Play("click HizliOkuma");
        // The upper bound of 10 and the lower bound of 9.9 leave room for time ticking during the
        // click.
        Assert.InRange(Sure(), sure + 9.9f, sure + 10f);
        output += Play("click CiftKalem", "click Kontrol " + right, "wait 2.1");
        Assert.Equal("TMP_Jeton: \"170\"", Screen("TMP_Jeton"));
        Assert.Equal("JokerleriYenile: hidden", Screen("JokerleriYenile"));
        right = Right();
        output += Play("click BilgeYazarkontrol");
        Assert.Contains("green", Screen("Btn" + Option(right)));
        Play("wait 2.1");
        Assert.Equal(("TMP_Jeton: \"150\"", "JokerleriYenile:"), (Screen("TMP_Jeton"), Screen("JokerleriYenile")));
        output += Play("click jokerleriYenileme");
        Assert.Equal(new[] { "TMP_Jeton: \"90\"", "JokerBilgeYazar:", "JokerCiftKalem:", "JokerHizliOkuma:", "JokerSozUstası:", "JokerSairinIlhami:", "JokerleriYenile: hidden" },
            new[] { "TMP_Jeton", "JokerBilgeYazar", "JokerCiftKalem", "JokerHizliOkuma", "JokerSozUstası", "JokerSairinIlhami", "JokerleriYenile" }.Select(Screen));
        // Each entry is the balance written with that charge: 200 becomes 195, 185, 175 and 160 in
        // turn, and later 150 and then 90 after the 60-coin renewal.
        foreach (var charge in new[] { "195 Aciklama=Soz Ustası", "185 Aciklama=Şairin İlhamı", "175 Aciklama=Hızlı Okuma", "160 Aciklama=Çift Kalem jokerini 15",
            "170 Aciklama=Çift Kalem jokerini kullanıldı", "150 Aciklama=Bilge Yazar", "90 Aciklama=Jokeri yenilemesini" })
            Assert.Contains("unity=JetonDusumu name=ayse Jeton=" + charge, output);
    }

    [Fact]
    public void CiftKalemGivesASecondTryWithoutRefund()
    {
        Round("ayse", "123456");
        var right = Right();
        var wrong = right % 4 + 1;
        Play("click CiftKalem", "click Kontrol " + wrong);
        Assert.Contains("red", Screen("Btn" + Option(wrong)));
        Play("click Kontrol " + right, "wait 2.1");
        // The wrong first try does not end the round, and the 15-coin joker cost is kept, so 200 −
        // 15 = 185.
        Assert.Equal(("TMP_Jeton: \"185\"", "PanelGameOver: hidden"), (Screen("TMP_Jeton"), Screen("PanelGameOver")));
    }

    [Fact]
    public void SozUstasiAndSairinIlhamiNeverEmptyTheRightOption()
    {
        LogIn("ayse", "123456");
        PlayerPrefs.SetString("HangiOyun", "Karisik");
        var seen = new HashSet<int>();
        // The loop repeats rounds in the mixed category until each of the four positions has been
        // the right answer, with a 200-round cap. The balance is reset each time so both jokers
        // stay affordable.
        for (var i = 0; i < 200 && seen.Count < 4; i++)
        {
            PlayerPrefs.SetInt("Jeton", 200);
            Start("Sorular", "wait 0.1");
            var right = Right();
            seen.Add(right);
            Play("click SozUstasi", "click SarinIlhami");
            Assert.NotEqual("Cevap" + Option(right) + ": \"\"", Screen("Cevap" + Option(right)));
        }
        Assert.Equal(4, seen.Count);
    }

    [Fact]
    public void JokerOnTooSmallABalanceShowsTheErrorAndChargesNothing()
    {
        Round("zeynep", "111111");
        var output = Play("click BilgeYazarkontrol", "click CiftKalem");
        // This account holds 12 coins, too few for either joker, so the error image is shown and
        // nothing is charged.
        Assert.Equal(("Imageshata: white fill 1.00", "TMP_Jeton: \"12\""), (Screen("Imageshata"), Screen("TMP_Jeton")));
        Play("wait 2.6");
        Assert.Equal("Imageshata: hidden white fill 1.00", Screen("Imageshata"));
        Assert.DoesNotContain("JetonDusumu", output);
        PlayerPrefs.SetInt("Jeton", 20);
        Start("Sorular", "wait 0.1", "click BilgeYazarkontrol");
        // A balance of exactly 20 covers the Bilge Yazar joker and leaves 0.
        Assert.Equal("TMP_Jeton: \"0\"", Screen("TMP_Jeton"));
        PlayerPrefs.SetInt("Jeton", 100);
        Start("Sorular", "wait 0.1", "click SozUstasi", "click SarinIlhami", "click HizliOkuma", "click CiftKalem", "click BilgeYazarkontrol", "wait 2.1", "click jokerleriYenileme");
        // After the five jokers the balance is too low for the renewal, so the error shows and the
        // balance stays at 50.
        Assert.Equal(("Imageshata: white fill 1.00", "TMP_Jeton: \"50\""), (Screen("Imageshata"), Screen("TMP_Jeton")));
    }
}
