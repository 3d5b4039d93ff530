/*
 * Shows a category's high scores, fetched from a remote form endpoint, in TextMeshPro labels that
 * it finds by name. Start loads the BenKimim list and begins a loop that probes a remote text file
 * every five seconds, returning to scene 0 on failure. Skorgetir picks the category by index.
 * Puanlar posts it with the stored player name, parses the JSON reply into skorlistesi and calls
 * listele to fill the rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class Skorlistesi
{
    public List<SkorModel> Skorlar;


}
/// <summary>
/// kullanciadi and puan must match the reply's JSON keys, because JsonUtility maps by field name.
/// </summary>
[System.Serializable]
public class SkorModel
{

    public string kullanciadi;
    public int puan;
}

public class YuksekSkorlarYonetici : MonoBehaviour
{
    Skorlistesi skorlistesi;
    /// <summary>
    /// Labels are looked up again on every listele call, and nick3 and puan3 are reused for each
    /// row after the third.
    /// </summary>
    TextMeshProUGUI nick,puan,nick1,puan1,nick2,puan2,nick3,puan3;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Puanlar("BenKimim"));
        StartCoroutine(CheckInternetConnectionRoutine());
    }
    /// <summary>
    /// Each check finishes before the five-second wait begins, so probes are spaced by the wait
    /// plus up to the five-second timeout. The loop has no exit of its own.
    /// </summary>
    private IEnumerator CheckInternetConnectionRoutine()
    {
        while (true)
        {
            yield return StartCoroutine(CheckInternetConnection());
            yield return new WaitForSeconds(5f); // Bekleme süresi 5 saniye
        }
    }
    IEnumerator CheckInternetConnection()
    {
        UnityWebRequest request = new UnityWebRequest("https://arena-server.example/edebiyatarenasi/netkontroll0702.txt");
        request.timeout = 5;  // Timeout süresini 5 saniye olarak ayarlayın
        yield return request.SendWebRequest();
        // A connection failure or an HTTP error status loads build index 0; any other result keeps
        // the current scene.
        if (request.result == UnityWebRequest.Result.ConnectionError || request.result == UnityWebRequest.Result.ProtocolError)
        {
            SceneManager.LoadScene(0);
        }
        request.Dispose();
    }
    /// <summary>
    /// On success it parses and shows the list; a failed request only logs the error, so the labels
    /// keep their previous contents.
    /// </summary>
    IEnumerator Puanlar(string kriter)
    {
        WWWForm form = new WWWForm();
        form.AddField("unity", "puan");
        form.AddField("Kategori", kriter);
        form.AddField("nick", PlayerPrefs.GetString("Namebilgisi"));
        // Only aciklama depends on kriter; any value other than the three names, such as Karisik,
        // gets the Karışık text.
        if (kriter== "BenKimim")
        {
            form.AddField("aciklama", "Ben Kimim bölümünün yüksek skorlarına baktı.");
        }
        else if(kriter == "KitapKurdu")
        {
            form.AddField("aciklama", "Kitap Kurdu bölümünün yüksek skorlarına baktı.");
        }
        else if (kriter == "KahramaniBul")
        {
            form.AddField("aciklama", "Kahramanı Bul bölümünün yüksek skorlarına baktı.");
        }
        else
        {
            form.AddField("aciklama", "Karışık Sorular bölümünün yüksek skorlarına baktı.");
        }
        
        using (UnityWebRequest www = UnityWebRequest.Post("https://arena-server.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", form))
        {
           
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
            }
            else
            {

                skorlistesi = JsonUtility.FromJson<Skorlistesi>(www.downloadHandler.text);
                listele();
            }
        }
    }
    /// <summary>
    /// 0 selects BenKimim, 1 KitapKurdu, 2 KahramaniBul, and any other value, such as 3 or -1,
    /// selects Karisik. Earlier requests are not stopped, so several can be in flight at once.
    /// </summary>
    public void Skorgetir(int deger)
    {
        if (deger==0) // ben kimim
        {
            StartCoroutine(Puanlar("BenKimim"));
        }
        else if(deger == 1) // Kitap kurtu
        {
            StartCoroutine(Puanlar("KitapKurdu"));
        }
        else if (deger == 2) // Kahramanı bul
        {
            StartCoroutine(Puanlar("KahramaniBul"));
        }
        else // karışık sorular
        {
            StartCoroutine(Puanlar("Karisik"));
        }

   
    }
    /// <summary>
    /// Pads the list with empty models until it has three entries, so indices 0 to 2 always exist;
    /// a padded row shows a score of 0.
    /// </summary>
    private void listele()
    {
        while (skorlistesi.Skorlar.Count < 3) skorlistesi.Skorlar.Add(new SkorModel());
        nick = GameObject.Find("TxtKullaniciadi1").GetComponent<TextMeshProUGUI>();
        puan = GameObject.Find("TxtPuan1").GetComponent<TextMeshProUGUI>();
        SkorModel model = skorlistesi.Skorlar[0];
        nick.text = model.kullanciadi;
        puan.text = model.puan.ToString();

        nick1 = GameObject.Find("TxtKullaniciadi2").GetComponent<TextMeshProUGUI>();
        puan1 = GameObject.Find("TxtPuan2").GetComponent<TextMeshProUGUI>();
        model = skorlistesi.Skorlar[1];
        nick1.text = model.kullanciadi;
        puan1.text = model.puan.ToString();

        nick2 = GameObject.Find("TxtKullaniciadi3").GetComponent<TextMeshProUGUI>();
        puan2 = GameObject.Find("TxtPuan3").GetComponent<TextMeshProUGUI>();
        model = skorlistesi.Skorlar[2];
        nick2.text = model.kullanciadi;
        puan2.text = model.puan.ToString();


        // Rows after the third use names ending in the index plus one: with five entries, i = 3
        // and 4 fill TxtKullaniciadi4/TxtPuan4 and TxtKullaniciadi5/TxtPuan5, and those objects
        // must exist in the scene.
        for (int i = 3; i < skorlistesi.Skorlar.Count; i++)
        {
            nick3 = GameObject.Find("TxtKullaniciadi"+(i+1).ToString()).GetComponent<TextMeshProUGUI>();
            puan3 = GameObject.Find("TxtPuan"+ (i + 1).ToString()).GetComponent<TextMeshProUGUI>();
            model = skorlistesi.Skorlar[i];
            nick3.text = model.kullanciadi;
            puan3.text = model.puan.ToString();
        }
    }
    public void AnaMenu()
    {
        SceneManager.LoadScene("AnaMenu");
        // LoadScene takes effect at the end of the frame, so this coroutine still starts; 3 falls
        // to Skorlar's else branch and sends yuksek.
        StartCoroutine(Skorlar(3));
    }
    /// <summary>
    /// Posts a durum for the stored name: 0 sends Acti, 1 kapatti, anything else yuksek. The reply
    /// is only checked for errors.
    /// </summary>
    IEnumerator Skorlar(int deger)
    {
        WWWForm form = new WWWForm();
        form.AddField("unity", "nasiloynanir");
        if (deger==0)
        {
            form.AddField("durum", "Acti");
        }
        else if (deger == 1)
        {
            form.AddField("durum", "kapatti");
        }
        else
        {
            form.AddField("durum", "yuksek");
        }
        
        form.AddField("name", PlayerPrefs.GetString("Namebilgisi"));

        using (UnityWebRequest www = UnityWebRequest.Post("https://arena-server.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", form))
        {
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
            }
            
        }
    }
}
