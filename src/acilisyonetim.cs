/*
 * Runs the startup loading screen. It posts to the server to test connectivity and shows a retry
 * panel with an empty progress bar on failure. On success it reads the saved login from
 * PlayerPrefs: an active login with mail and name of at least three characters is confirmed with
 * the server, and a confirmed account animates the bar, then opens the main menu, while an
 * unconfirmed one clears PlayerPrefs and opens the login scene. With no usable saved login the bar
 * animates, PlayerPrefs are cleared and the login scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class acilisyonetim : MonoBehaviour
{

    TextMeshProUGUI textbilgi;
    Image progessbar;
    GameObject netpanel;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // Found before being deactivated, because GameObject.Find cannot see inactive objects; the
        // reference lets TekrarDene hide it again.
        netpanel = GameObject.Find("Panelinternetyok");
        netpanel.SetActive(false);
        progessbar = GameObject.Find("butonproges").GetComponent<Image>();
        textbilgi = GameObject.Find("TextBilgi").GetComponent<TextMeshProUGUI>();
        textbilgi.enabled = false;
        StartCoroutine(netkontrol());
    }
    IEnumerator netkontrol()
    {
        textbilgi.text = "Sunucuyla bağlantı kuruluyor…";
        textbilgi.enabled = true;
        WWWForm form = new WWWForm();

        // An empty-form POST to a text file: only whether it succeeds is used, never the reply
        // body.
        using (UnityWebRequest www = UnityWebRequest.Post("https://quizserver.example/edebiyatarenasi/netkontroll0702.txt", form))
        {
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {

                Debug.LogError(www.error);

                netpanel.SetActive(true);
                progessbar.fillAmount = 0;

            }
            else
            {
                PlayerPrefsKontrol();
            }
        }
    }
    public void TekrarDene()
    {
        netpanel.SetActive(false);
        StartCoroutine(netkontrol());
    }
    void PlayerPrefsKontrol()
    {
        // GetString returns an empty string for missing keys, so a fresh install fails the length
        // checks and takes the login path.
        if (PlayerPrefs.GetString("GirisDurumu") == "aktif" && PlayerPrefs.GetString("Mailbilgisi").Length >= 3 && PlayerPrefs.GetString("Namebilgisi").Length >= 3)
            {
            StartCoroutine(maililekontrol());
            
            }
        else
        {
            StartCoroutine(barilerlemesi2(0));
        }
        
    }
    IEnumerator maililekontrol()
    {
        WWWForm form = new WWWForm();
        form.AddField("unity", "maililekontrol");
        form.AddField("mail", PlayerPrefs.GetString("Mailbilgisi"));
        form.AddField("name", PlayerPrefs.GetString("Namebilgisi"));
        using (UnityWebRequest www = UnityWebRequest.Post("https://quizserver.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", form)) {


            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
                netpanel.SetActive(true);
                progessbar.fillAmount = 0;
            
            } 
            else
            {
                // Only the exact reply "kayitvar" confirms the saved account; any other successful
                // reply wipes every PlayerPrefs key.
                if(www.downloadHandler.text == "kayitvar")
                {
                    StartCoroutine(barilerlemesi2(1));
                }
               else
                {
                    PlayerPrefs.DeleteAll();
                    SceneManager.LoadScene("Giris");
                }
            }

        }
    }
    IEnumerator barilerlemesi2(int deger)
    {
        
        textbilgi.text = "Sunucuyla bağlantı kuruluyor…";

        // 101 steps, i from 0 to 100, so the fill ends at exactly 1.
        for (float i = 0; i <= 100; i++)
        {
            // The wait scales with frame time: at a deltaTime of 0.016 each step waits about 0.002
            // seconds, and each yield still takes at least one frame.
            yield return new WaitForSeconds(0.12f * Time.deltaTime); //Bekle

            if(i<=25) { textbilgi.text = "Sunucuyla bağlantı kuruluyor…"; }
            else if(i<=50) { textbilgi.text = "Bilgileriniz kontrol ediliyor..."; }
            else if(i<=75) { textbilgi.text = "Sorular yükleniyor.."; }
            else { textbilgi.text = "Oyun başlatılıyor..."; }

            progessbar.fillAmount = i / 100;
        }
       // deger 0 comes from the no-saved-login path and 1 from a server-confirmed account.
       if(deger==0) { PlayerPrefs.DeleteAll(); SceneManager.LoadScene("Giris"); } 
       else { SceneManager.LoadScene("AnaMenu"); }
        

    }
    
}
