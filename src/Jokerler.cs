/*
 * Each public method turns a caller-supplied current token balance into a new balance, either by
 * subtracting a fixed joker cost or by adding a refund or earned amount. It then starts
 * JetonDusumu with the player name stored under "Namebilgisi", the new balance and a description
 * text. JetonDusumu posts these three values as a form to the server. Only when that request
 * succeeds does it store the balance locally under "Jeton". The server receives the new absolute
 * balance, not the change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Jokerler : MonoBehaviour
{
    /// <summary>
    /// Only jetonekleme writes this. Its value is passed to the coroutine as an argument at start,
    /// so a later call cannot change the text of a request already started.
    /// </summary>
    string metin;
    public void Dogruvcevap(int suankijetonmiktari)
    {
        // For example, a current balance of 50 sends 30 as the new balance.
        int gonder_jeton = suankijetonmiktari - 20;
        StartCoroutine(JetonDusumu(PlayerPrefs.GetString("Namebilgisi"), gonder_jeton, "Bilge Yazar jokerini 20 Edebiyat Lirası karşılığında kullandı."));
    }

    public void Hizliokuma(int suankijetonmiktari)
    {
        int gonder_jeton = suankijetonmiktari - 10;
        StartCoroutine(JetonDusumu(PlayerPrefs.GetString("Namebilgisi"), gonder_jeton, "Hızlı Okuma jokerini 10 Edebiyat Lirası karşılığında kullandı."));
    }

    public void Sozustasi(int suankijetonmiktari)
    {
        int gonder_jeton = suankijetonmiktari - 5;
        StartCoroutine(JetonDusumu(PlayerPrefs.GetString("Namebilgisi"), gonder_jeton, "Soz Ustası jokerini 5 Edebiyat Lirası karşılığında kullandı."));
    }

    public void Sairinilhami(int suankijetonmiktari)
    {
        int gonder_jeton = suankijetonmiktari - 10;
        StartCoroutine(JetonDusumu(PlayerPrefs.GetString("Namebilgisi"), gonder_jeton, "Şairin İlhamı jokerini 10 Edebiyat Lirası karşılığında kullandı."));
    }

    public void ciftcevap(int suankijetonmiktari)
    {
        int gonder_jeton = suankijetonmiktari - 15;
        StartCoroutine(JetonDusumu(PlayerPrefs.GetString("Namebilgisi"), gonder_jeton, "Çift Kalem jokerini 15 Edebiyat Lirası karşılığında kullandı."));
    }

    public void Jetonlarıyenileveritabani(int suankijetonmiktari)
    {
        // This is the largest cost here, so a balance of 100 becomes 40.
        int gonder_jeton = suankijetonmiktari - 60;
        StartCoroutine(JetonDusumu(PlayerPrefs.GetString("Namebilgisi"), gonder_jeton, "Jokeri yenilemesini 60 Edebiyat Lirası karşılığında kullandı."));
    }

    public void jetonekleme(int suankijetonmiktari, int eklenecek)
    {
        // The description is chosen by the game mode stored under "HangiOyun". Any value other
        // than the three listed gets the mixed-questions text.
        if (PlayerPrefs.GetString("HangiOyun") == "BenKimim")
        {
            metin = "Ben Kimim bölümünde elde edilen " + eklenecek + " Edebiyat Lirası hesabına yüklendi.";
        }else if (PlayerPrefs.GetString("HangiOyun") == "KitapKurdu")
        {
            metin = "Kitap Kurdu bölümünde elde edilen " + eklenecek + " Edebiyat Lirası hesabına yüklendi.";
        }else if (PlayerPrefs.GetString("HangiOyun") == "KahramaniBul")
        {
            metin = "Kahramanı Bul bölümünde elde edilen " + eklenecek + " Edebiyat Lirası hesabına yüklendi.";
        }
        else
        {
            metin = "Karışık Sorular bölümünde elde edilen " + eklenecek + " Edebiyat Lirası hesabına yüklendi.";
        }
        // For example, a current balance of 40 plus 15 earned sends 55.
        int gonder_jeton = suankijetonmiktari + eklenecek;
        StartCoroutine(JetonDusumu(PlayerPrefs.GetString("Namebilgisi"), gonder_jeton, metin));
    }

    public void paraiadesi(int suankijetonmiktari)
    {
        // ciftcevap charges 15, so after this refund of 10 the net cost is 5.
        int gonder_jeton = suankijetonmiktari + 10;
        StartCoroutine(JetonDusumu(PlayerPrefs.GetString("Namebilgisi"), gonder_jeton, "Çift Kalem jokerini kullanıldı. İlk cevap hakkında doğru cevap verdiği için 10 Edebiyat Lirası iade edildi."));
    }


    /// <summary>
    /// The same action name "JetonDusumu" is sent for deductions and for additions alike.
    /// </summary>
    IEnumerator JetonDusumu(string name, int jeton, string olay)
    {
        WWWForm form = new WWWForm();
        form.AddField("unity", "JetonDusumu");
        form.AddField("name", name);
        form.AddField("Jeton", jeton);
        form.AddField("Aciklama", olay);
        using (UnityWebRequest www = UnityWebRequest.Post("https://quizserver.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", form))
        {
            // Suspends until the request finishes. The using block disposes the request after the
            // result is handled.
            yield return www.SendWebRequest();

            // On failure the error is only logged. The locally stored balance is not changed and
            // the request is not retried.
            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
            }
            else
            {
                // The local copy is updated only after the server accepts the value. Save writes
                // PlayerPrefs to storage immediately.
                PlayerPrefs.SetInt("Jeton", jeton);
                PlayerPrefs.Save();
            }
        }
    }
}
