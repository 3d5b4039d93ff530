/*
 * Runs the main menu. It shows the stored player name, then fetches the token count and, only
 * after that succeeds, the role, which reveals the section panel and, for role "0", the log
 * button. Game buttons store the chosen game in PlayerPrefs and load the question scene, while
 * other buttons switch panels. NasilOynanir posts status events for help, pause, resume, quit and
 * logout; on logout it clears PlayerPrefs and loads Giris. A loop probes a remote file every five
 * seconds and returns to scene 0 on failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class yonetici : MonoBehaviour
{
    TextMeshProUGUI KullaniciAdi, Jeton;
    RawImage nasiloynanir, anamenu;
    GameObject nasiloyanirpaneli,bolumpaneli,Pnloturumkapatma,Pnlalt;
    /// <summary>
    /// Assigned in the Inspector; hidden in Start and shown only when the stored role is "0".
    /// </summary>
    public Button Logkayitlari;

    // Start is called before the first frame update
    void Start()
    {
        Logkayitlari.gameObject.SetActive(false);
        // Each panel is found before it is hidden, because GameObject.Find does not return
        // inactive objects; reversing the order would leave these fields null.
        bolumpaneli = GameObject.Find("AltPanel");
        Pnloturumkapatma = GameObject.Find("Pnloturumkapatma");
        Pnlalt = GameObject.Find("Pnlalt");
        Pnloturumkapatma.gameObject.SetActive(false);
        bolumpaneli.gameObject.SetActive(false);

        nasiloyanirpaneli = GameObject.Find("pnlnasiloynanir");
        nasiloynanir = GameObject.Find("imgnasioynanir").GetComponent<RawImage>();
        anamenu = GameObject.Find("imgcik").GetComponent<RawImage>();
        nasiloyanirpaneli.gameObject.SetActive(false);

        // An empty stored name sends the player to scene 0, but LoadScene only applies after this
        // frame, so the rest of Start still runs.
        if (PlayerPrefs.GetString("Namebilgisi") == "")
        {
             SceneManager.LoadScene(0);
        }
        KullaniciAdi = GameObject.Find("TMP_Name").GetComponent<TextMeshProUGUI>();
        Jeton = GameObject.Find("TMP_Jeton").GetComponent<TextMeshProUGUI>();
        KullaniciAdi.text = PlayerPrefs.GetString("Namebilgisi");

        StartCoroutine(JetonBiligileri());
        StartCoroutine(CheckInternetConnectionRoutine());
    }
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
        if (request.result == UnityWebRequest.Result.ConnectionError || request.result == UnityWebRequest.Result.ProtocolError)
        {
            SceneManager.LoadScene(0);
        }
        request.Dispose();
    }

    /// <summary>
    /// Posts Jetoncek for the stored name, then shows the plain-text reply and stores it under the
    /// int key "Jeton". int.Parse throws on non-numeric text, which ends this coroutine before
    /// RolBilgileri starts.
    /// </summary>
    IEnumerator JetonBiligileri()
    {
        WWWForm form = new WWWForm();
        form.AddField("unity", "Jetoncek");
        form.AddField("name", PlayerPrefs.GetString("Namebilgisi"));

        using (UnityWebRequest www = UnityWebRequest.Post("https://arena-server.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", form))
        {
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
            }
            else
            {
                Jeton.text = www.downloadHandler.text;
                PlayerPrefs.SetInt("Jeton", int.Parse(Jeton.text));
                // The role is requested only after the token reply succeeds, so the section panel
                // stays hidden if either request fails.
                StartCoroutine(RolBilgileri());
            }
        }
    }

    IEnumerator RolBilgileri()
    {
        WWWForm form = new WWWForm();
        form.AddField("unity", "Rol");
        form.AddField("name", PlayerPrefs.GetString("Namebilgisi"));

        using (UnityWebRequest www = UnityWebRequest.Post("https://arena-server.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", form))
        {
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error); 
            }
            else
            {
                PlayerPrefs.SetString("Rol", www.downloadHandler.text);
                bolumpaneli.gameObject.SetActive(true);
                // Only the exact reply text "0" reveals the log button.
                if (PlayerPrefs.GetString("Rol") == "0")
                {
                    Logkayitlari.gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Each game button sets HangiOyun only when passed its own number (1 here, 2 to 4 below). Any
    /// other value loads Sorular with whatever HangiOyun was stored before.
    /// </summary>
    public void BenKimim(int deger)
    {
        if (deger==1 )
        {
            PlayerPrefs.SetString("HangiOyun", "BenKimim");
        }
        SceneManager.LoadScene("Sorular");
    }
    public void KitapKurdu(int deger)
    {
        if (deger == 2)
        {
            PlayerPrefs.SetString("HangiOyun", "KitapKurdu");
        }
        SceneManager.LoadScene("Sorular");
    }

    public void KahramaniBul(int deger)
    {
        if (deger == 3)
        {
            PlayerPrefs.SetString("HangiOyun", "KahramaniBul");
        }
        SceneManager.LoadScene("Sorular");
    }

    public void Karisik(int deger)
    {
        if (deger == 4)
        {
            PlayerPrefs.SetString("HangiOyun", "Karisik");
        }
        SceneManager.LoadScene("Sorular");
    }
    /// <summary>
    /// Opening and closing help each toggle the panels and post status 0 (Acti) or 1 (kapatti).
    /// </summary>
    public void HowToPlay()
    {
        nasiloyanirpaneli.gameObject.SetActive(true);
        Pnlalt.gameObject.SetActive(false);
        StartCoroutine(NasilOynanir(0));
    }
    public void CloseHowToPlay()
    {
        nasiloyanirpaneli.gameObject.SetActive(false);
        Pnlalt.gameObject.SetActive(true);
        StartCoroutine(NasilOynanir(1));
    }
    public void YuksekSkorlar()
    {
        SceneManager.LoadScene("YuksekSkorlar");
    }
    /// <summary>
    /// Maps deger to durum: 0 Acti, 1 kapatti, 2 yuksek, 3 kapanis, 4 oturum, 5 duraklatma, and any
    /// other value, such as 6, devam.
    /// </summary>
    IEnumerator NasilOynanir(int deger)
    {
        WWWForm form = new WWWForm();
        form.AddField("unity", "nasiloynanir");
        if (deger==0)
        {
           form.AddField("durum", "Acti");          
        }
        else if (deger==1)
        {
            form.AddField("durum", "kapatti");
        }
        else if (deger==2)
        {
            form.AddField("durum", "yuksek");
        }
        else if (deger == 3)
        {
            form.AddField("durum", "kapanis");
        }
        else if (deger == 4)
        {
            form.AddField("durum", "oturum");
        }
        else if (deger == 5)
        {
            form.AddField("durum", "duraklatma");
        }
        else
        {
            form.AddField("durum", "devam");
        }
        form.AddField("name", PlayerPrefs.GetString("Namebilgisi"));

        using (UnityWebRequest www = UnityWebRequest.Post("https://arena-server.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", form))
        {
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
            }
            // Logout happens even when the post failed: every PlayerPrefs key, including the name
            // and role, is deleted before Giris loads.
            if (deger == 4)
            {
                PlayerPrefs.DeleteAll();
                SceneManager.LoadScene("Giris");
            }            
        }
    }

    /// <summary>
    /// Pause posts 5 (duraklatma); resume posts 6, which falls through to devam.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Oyun duraklatıldı
            StartCoroutine(NasilOynanir(5)); // Duraklatma işlemini veritabanına aktar
            Debug.Log("Oyun duraklatıldı.");
        }
        else
        {
            // Oyun yeniden başlatıldı
            StartCoroutine(NasilOynanir(6)); // Yeniden başlatma işlemini veritabanına aktar
            Debug.Log("Oyun yeniden başlatıldı.");
        }
    }

    /// <summary>
    /// Posts status 3 (kapanis); the request is only started here and is not awaited.
    /// </summary>
    void OnApplicationQuit()
    {
        // Oyun kapanıyor, durumu veritabanına aktar
        StartCoroutine(NasilOynanir(3));
    }

    /// <summary>
    /// 0 opens the logout confirmation and hides the other panels, 1 confirms logout through
    /// NasilOynanir(4), and any other value restores the menu panels.
    /// </summary>
    public void OturumKapatma(int deger)
    {
        if (deger == 0)
        {
            Pnlalt.gameObject.SetActive(false);
            Pnloturumkapatma.gameObject.SetActive(true);
            bolumpaneli.gameObject.SetActive(false);
        }
        else if (deger == 1)
        {
            StartCoroutine(NasilOynanir(4));
        }
        else
        {
            Pnlalt.gameObject.SetActive(true);
            Pnloturumkapatma.gameObject.SetActive(false);
            bolumpaneli.gameObject.SetActive(true);
        }
        
    }
}
