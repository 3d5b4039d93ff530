/*
 * Drives the start screen's login and registration panels. Start finds the three panels, hides the
 * two forms and begins a loop that, every five seconds, requests a text file from the server and
 * reloads scene 0 on a connection or protocol error. Registration fields are checked as the user
 * edits them: length and "@" checks run locally, and mail and name uniqueness are asked of the
 * server by POST. Each check writes a message label and shows or hides a marker object, and
 * Kayitol submits only when all four labels are empty and all four inputs are filled. Login posts
 * the credentials, cuts mail and name out of the reply, stores them in PlayerPrefs and loads the
 * main menu scene.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Networking;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GirisEkranı : MonoBehaviour
{
    //AktifGameObjeler//
    GameObject Giris;
    GameObject GirisYapPaneli;
    GameObject KayitOlPaneli;

    //KayitKontrolElemanları//
    public Text kayitolmail;
    public Text kayitolkullaniciadi;
    public Text kayitolsifre;
    public Text kayitolsifretekrar;

    /// <summary>
    /// Set active when the matching field's latest check passed and inactive when it failed; for
    /// both password markers only equality of the two password inputs counts, not the six-character
    /// length.
    /// </summary>
    public GameObject kayitolbtnmail;
    public GameObject kayitolbtnkullaniciadi;
    public GameObject kayitolbtnsifre;
    public GameObject kayitolbtnsifretekrar;


    //Input Alanlari
    public TMP_InputField InputMail;
    public TMP_InputField InputName;
    public TMP_InputField InputSifre;
    public TMP_InputField InputSifreTekrar;
    /// <summary>
    /// Both buttons are looked up by name only when their panel is first opened, so they stay null
    /// until then.
    /// </summary>
    Button Girisyapbutonu;
    Button Kayitolbutonu;



    //GirisElemanlari
    public TMP_InputField GirisyapInputMail;
    public TMP_InputField GirisYapInputSifre;
    public Text GirisYaptxt;

    //GenelDegişken
    int isMail;
    void Start()
    {

        //Panel Açılır Ayarlamaları//
        Giris = GameObject.Find("GirisPaneli");
        GirisYapPaneli = GameObject.Find("GirisYapPaneli");
        GirisYapPaneli.SetActive(false);
        KayitOlPaneli = GameObject.Find("KayıtOlPaneli");
        KayitOlPaneli.SetActive(false);

        // The check loop runs for the lifetime of this component and never exits by itself.
        StartCoroutine(CheckInternetConnectionRoutine());



       
    }

    /// <summary>
    /// Waiting on the nested coroutine keeps at most one check in flight; the gap between checks is
    /// five seconds plus the request time, which the timeout caps at five more seconds.
    /// </summary>
    IEnumerator CheckInternetConnectionRoutine()
    {
        while (true)
        {
            yield return StartCoroutine(CheckInternetConnection());
            yield return new WaitForSeconds(5f);
        }
    }

IEnumerator CheckInternetConnection()
    {
        // A GET with no download handler: only the request's outcome is used, never the body.
        UnityWebRequest request = new UnityWebRequest("https://quizserver.example/edebiyatarenasi/netkontroll0702.txt");
        // A request that exceeds five seconds ends as a ConnectionError and so also reloads the
        // scene.
        request.timeout = 5;
        yield return request.SendWebRequest();

        // ProtocolError covers HTTP error codes such as 404; scene 0 is the first scene in the
        // build list, so the game restarts from there.
        if (request.result == UnityWebRequest.Result.ConnectionError || request.result == UnityWebRequest.Result.ProtocolError)
        {
            // Bağlantı hatası, internetiniz yok, oyunu yeniden başlatın
            SceneManager.LoadScene(0);
        }
        request.Dispose();
    }

    void Update()
    {

    }
    //KayitOlGirisYapİnkontorllerı//
    public void KayitOlEkrani()
    {
        Giris.SetActive(false);
        KayitOlPaneli.SetActive(true);
        // Found only after the panel is activated, since GameObject.Find cannot see the button
        // while its panel is hidden.
        Kayitolbutonu = GameObject.Find("BTNKayıtKayıtOl").GetComponent<Button>();
        // Every time the register panel opens, all four markers start hidden until their checks
        // run again.
        kayitolbtnmail.SetActive(false);
        kayitolbtnkullaniciadi.SetActive(false);
        kayitolbtnsifre.SetActive(false);
        kayitolbtnsifretekrar.SetActive(false);
        Kayitolbutonu.gameObject.SetActive(true);
        

    }


    public void GirisYapEkrani()
    {
        Giris.SetActive(false);
        GirisYapPaneli.SetActive(true);
        // Same ordering as the register panel: activate the panel first, then look up its button.
        Girisyapbutonu = GameObject.Find("BTNGirisGirisYap").GetComponent<Button>();
        Girisyapbutonu.gameObject.SetActive(true);
    }
    //GeriDon butonlarının kontorlü//
    public void GeriDon()
    {
        GirisYapPaneli.SetActive(false);
        KayitOlPaneli.SetActive(false);

        Giris.SetActive(true);
        //Kayıt Sayfası/
        InputMail.text = "";
        InputName.text = "";
        InputSifre.text = "";
        InputSifreTekrar.text = "";
        kayitolmail.text = "";
        kayitolkullaniciadi.text = "";
        kayitolsifre.text = "";
        kayitolsifretekrar.text = "";
        // GeriDon can be called before either panel has been opened, when the button references
        // are still null.
        if (Kayitolbutonu != null)
            Kayitolbutonu.gameObject.SetActive(true);
        //GirisYap Sayfası//
        GirisyapInputMail.text = "";
        GirisYapInputSifre.text = "";
        GirisYaptxt.text = "";
        if (Girisyapbutonu != null)
            Girisyapbutonu.gameObject.SetActive(true);





    }
    //Kayıt Sayfasındaki Input Kontrolleri//

    public void MailKontrol()
    {
        // An empty field only hides the marker; the label keeps whatever it held, and Kayitol
        // separately refuses an empty input.
        if(InputMail.text == "")
        {
            kayitolbtnmail.SetActive(false);
        }
        else
        {
           // Fewer than three characters is rejected locally; for example "a@" (2 characters)
           // never reaches the server.
           if(InputMail.text.Length < 3)
            {
                kayitolmail.text = "Lütfen geçerli bir mail adresi giriniz";
                kayitolbtnmail.SetActive(false);
            }
            else
            {
               // The only format rule is the presence of "@", so "ab@" (3 characters) passes to
               // the server check.
               if(InputMail.text.Contains("@"))
                {
                    StartCoroutine(Mail());
                }
               else
                {
                    kayitolmail.text = "Lütfen geçerli bir mail adresi giriniz";
                    kayitolbtnmail.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Posts unity=mailkontrol with the current mail text; only the exact reply "mail var" marks
    /// the address as taken.
    /// </summary>
    IEnumerator Mail()
    {
        WWWForm form = new WWWForm();
        form.AddField("unity", "mailkontrol");
        form.AddField("mail", InputMail.text);
        using (UnityWebRequest www = UnityWebRequest.Post("https://quizserver.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", form))

        {
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                kayitolbtnmail.SetActive(false);
                Debug.LogError(www.error);

            }
            else
            {
                if (www.downloadHandler.text == "mail var")
                {
                    kayitolbtnmail.SetActive(false);
                    kayitolmail.text = "Bu mail adresi farklı bir kullanıcı tarafından kullanılmaktır. Lütfen farklı bir mail bilgisi giriniz.";
                }
                else
                {
                    kayitolbtnmail.SetActive(true);
                    kayitolmail.text = "";
                }
            }
        }
    }

    public void NameKontrol()
    {
        // An empty name leaves both the marker and the label untouched.
        if(!(InputName.text == ""))
        {
            // Two characters or fewer fail, e.g. "ab"; three or more go on to the server
            // uniqueness check.
            if(InputName.text.Length <=2)
            {
                kayitolkullaniciadi.text = "Lütfen en az 3 karekterli bir kullanıcı adı giriniz";
                kayitolbtnkullaniciadi.SetActive(false);
            }
            else
            {
                StartCoroutine(Name());
            }
        }
    }

    /// <summary>
    /// Same request pattern as Mail, with unity=namekontrol; only the exact reply "isim var" counts
    /// as a taken name.
    /// </summary>
    IEnumerator Name()
    {
        WWWForm form = new WWWForm();
        form.AddField("unity", "namekontrol");
        form.AddField("name", InputName.text);
        using (UnityWebRequest www = UnityWebRequest.Post("https://quizserver.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", form))

        {
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                kayitolbtnkullaniciadi.SetActive(false);
                Debug.LogError(www.error);

            }
            else
            {
                if (www.downloadHandler.text == "isim var")
                {
                    kayitolbtnkullaniciadi.gameObject.SetActive(false);
                    kayitolkullaniciadi.text = "Bu ad farklı bir kullanıcı tarafından kullanılmaktır. Lütfen farklı bir kullanıcı adı giriniz.";
                }
                else
                {
                    kayitolbtnkullaniciadi.gameObject.SetActive(true);
                    kayitolkullaniciadi.text = "";
                }
            }
        }
    }
    public void SifreKontrol()
    {
        string orjinalsifre = InputSifre.text;
        string kontrolsifre = InputSifreTekrar.text;

        // Exactly six characters are required: five or seven both set the message, which then
        // blocks Kayitol because it needs every label empty.
        if(orjinalsifre.Length != 6)
        {
            kayitolsifre.text = "Girmiş olduğunuz şifre 6 haneli olmalıdır.";
        }
        else
        {
            kayitolsifre.text = "";
        }

        // The markers follow equality alone; "12345" typed in both fields shows them while the
        // length message stays set.
        if (orjinalsifre == kontrolsifre)
        {
            kayitolbtnsifre.SetActive(true);
            kayitolbtnsifretekrar.SetActive(true);
            kayitolsifretekrar.text = "";
            if (orjinalsifre.Length == 6) kayitolsifre.text = "";
        }
        else
        {
            kayitolbtnsifre.SetActive(false);
            kayitolbtnsifretekrar.SetActive(false);
            kayitolsifretekrar.text = ("Girmiş olduğunuz şifreler birbirleriyle eşleşmiyor.Lütfen şifrelerinizi kontrol ediniz.");
        }

    }

    /// <summary>
    /// Runs the match check without the length check, so editing the repeat field never changes the
    /// length message.
    /// </summary>
    public void SifreKontrolTekrar()
    {
        
        string orjinalsifre = InputSifre.text;
        string kontrolsifre = InputSifreTekrar.text;

        if (orjinalsifre == kontrolsifre)
        {
            kayitolbtnsifre.SetActive(true);
            kayitolbtnsifretekrar.SetActive(true);
            kayitolsifretekrar.text = "";
        }
        else
        {
            kayitolbtnsifre.SetActive(false);
            kayitolbtnsifretekrar.SetActive(false);
            kayitolsifretekrar.text = ("Girmiş olduğunuz şifreler birbirleriyle eşleşmiyor.Lütfen şifrelerinizi kontrol ediniz.");
        }
    }

    //Kayıt olma kontrolü//
    public void Kayitol()
    {
        // Submission is gated on the four message labels being empty and the four inputs filled;
        // the marker objects are not consulted, and a failed gate shows no message.
        if (kayitolmail.text == "" && kayitolkullaniciadi.text == "" && kayitolsifre.text == "" && kayitolsifretekrar.text == "" && InputMail.text != "" && InputName.text != "" && InputSifre.text != "" && InputSifreTekrar.text != "") { StartCoroutine(KayitDatabese()); }
    }

    /// <summary>
    /// Posts unity=kayit with mail, name and password; only the exact reply "Kayit tamam" counts as
    /// success, and any other reply is just logged.
    /// </summary>
    IEnumerator KayitDatabese()
    {
        WWWForm form = new WWWForm();
        form.AddField("unity", "kayit");
        form.AddField("mail", InputMail.text);
        form.AddField("name", InputName.text);
        form.AddField("sifre", InputSifre.text);

        using (UnityWebRequest www = UnityWebRequest.Post("https://quizserver.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", form))

        {
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);

            }
            else
            {
                if (www.downloadHandler.text == "Kayit tamam")
                {
                    // These PlayerPrefs keys and the value "aktif" are the ones the startup scene
                    // reads to skip the login screen.
                    PlayerPrefs.SetString("GirisDurumu", "aktif");
                    PlayerPrefs.SetString("Mailbilgisi", InputMail.text);
                    PlayerPrefs.SetString("Namebilgisi", InputName.text);
                    PlayerPrefs.Save();
                    SceneManager.LoadScene("AnaMenu");

                }
                else
                {
                    Debug.LogError(www.downloadHandler.text);
                }
                Kayitolbutonu.gameObject.SetActive(true);
            }

        }

    }

    public void GirisYap()
    {
        if (GirisyapInputMail.text.Length == 0 || GirisYapInputSifre.text.Length == 0) { GirisYaptxt.text = "Lütfen tüm alanları eksiksiz doldurunuz"; }
        else
        {
            GirisYaptxt.text = "Lütfen bekleyiniz bilgileriniz kontrol ediliyor.";
            // Hiding the button while the request is in flight stops duplicate submissions; each
            // failure path below shows it again.
            Girisyapbutonu.gameObject.SetActive(false);
            StartCoroutine(GirisYapDatabese());
        }
    }

    IEnumerator GirisYapDatabese()
    {
        
        // Length of the typed mail or name, captured before the request and used to cut fields out
        // of the reply.
        int mailveyaisimuzunlugu = GirisyapInputMail.text.Length;

        WWWForm form = new WWWForm();
        form.AddField("unity", "giris");
        form.AddField("mailorname", GirisyapInputMail.text);
        form.AddField("sifre", GirisYapInputSifre.text);

        // An "@" decides whether the text is treated as a mail or a name; hangisi sends 1 or 0 so
        // the server knows which, and isMail also picks the error message.
        if (GirisyapInputMail.text.Contains("@"))
        { isMail = 1; }
        else
        { isMail = 0; }
        form.AddField("hangisi", isMail);

        using (UnityWebRequest www = UnityWebRequest.Post("https://quizserver.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", form))

        {
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
                Girisyapbutonu.gameObject.SetActive(true);

            }
            else
            {
                // The reply must start with "Giris Basarili" (14 characters), then one separator,
                // then at index 15 a value of exactly the typed length, then one separator, then
                // the other value up to the end. For name "abc": Substring(15, 3) gives the name,
                // and the mail starts at index 3 + 16 = 19. A reply shorter than 15 plus the typed
                // length makes Substring throw.
                if (www.downloadHandler.text.StartsWith("Giris Basarili"))
                {
                    GirisYaptxt.text = "Giriş başarılı. Lütfen Bekleyiniz.";
                    PlayerPrefs.SetString("GirisDurumu", "aktif");

                   
                        if (isMail == 1)
                        {
                            PlayerPrefs.SetString("Mailbilgisi", www.downloadHandler.text.Substring(15, mailveyaisimuzunlugu));
                            PlayerPrefs.SetString("Namebilgisi", www.downloadHandler.text.Substring(mailveyaisimuzunlugu + 16));
                        }
                        else
                        {
                            PlayerPrefs.SetString("Namebilgisi", www.downloadHandler.text.Substring(15, mailveyaisimuzunlugu));
                            PlayerPrefs.SetString("Mailbilgisi", www.downloadHandler.text.Substring(mailveyaisimuzunlugu + 16));
                        }
                   
                    PlayerPrefs.Save();
                    SceneManager.LoadScene("AnaMenu");

                }
                else
                {
                    Girisyapbutonu.gameObject.SetActive(true);
                    Debug.LogError(www.downloadHandler.text);
                    // The message wording follows isMail, i.e. whether the typed text contained
                    // "@".
                    if (isMail == 1) { GirisYaptxt.text = "Girmiş olduğunuz mail veya şifreniz yanlış. Lütfen bilgilerinizi kontrol ediniz."; }
                    else { GirisYaptxt.text = "Girmiş olduğunuz kullanıcı adı veya şifreniz yanlış. Lütfen bilgilerinizi kontrol ediniz."; }

                }

            }

        }


    }
}
