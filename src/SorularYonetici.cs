/*
 * Runs one timed quiz round in a Unity scene. It downloads questions for the category stored in
 * PlayerPrefs, shuffles their order, shows each one as text or as a video URL, and counts down 40
 * seconds per question in Update. Answer clicks go through Kontrol, which scores a correct pick
 * and schedules the next question after two seconds, or ends the round through GameOver on a wrong
 * pick or timeout. Five paid helper buttons spend coins from the local JetonMiktari balance, each
 * also reporting to the sibling Jokerler component, and all five can be refilled once they are
 * used up. A parallel loop polls a server and returns to scene 0 when a request fails, while
 * GameOver shows the result panel, awards coins, posts the score and sets Time.timeScale to zero
 * until GoHome restores it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Networking;

public class SorularYonetici : MonoBehaviour
{
    /// <summary>
    /// Question bank parsed from the server's JSON in Sorular; every index lookup in soruSor and
    /// the end check in Kontrol depend on it being set first.
    /// </summary>
    public SoruListesi sorularListesi;
    /// <summary>
    /// Shuffled indices into sorularListesi.Sorular; entry soruNo picks the question shown, so the
    /// order changes without moving the data.
    /// </summary>
    public List<int> sorularSirasi;
    private BirimSoruModel birimSoruModel;
    private Jokerler jokerler;

    private AudioSource sesler;
    public AudioClip dogruSesi, yanlisSesi;

    private Button BtnA, BtnB, BtnC, BtnD;
    private Image buttonImageA, buttonImageB, buttonImageC, buttonImageD;
    private TextMeshProUGUI TxtA, TxtB, TxtC, TxtD, Sorutext;
    private VideoPlayer videoPlayer;
    private RawImage imgvideoplayer;
    private bool videolusorumu;
    private Image ImageSure;
    private TextMeshProUGUI suretext, Name, Jeton;
    private Button BtnBilgeYazar, BtnCiftKalem, BtnHizliOkuma, BtnSozUstasi, BtnSairinIlhami, BtnjokerleriYenile;

    private Image hatameajiresim;

    private TextMeshProUGUI textdsorusayisi, textdSkor, textdkazanilanjeton, mesaj;
    private Button btnhome;
    private GameObject gameoverpaneli;
    /// <summary>
    /// Three distinct wrong options (1 to 4 for A to D) drawn by YanlisSiklar; SozUstasi hides the
    /// first, SarinIlhami the other two.
    /// </summary>
    private int Yanlissecenek1, Yanlissecenek2,Yanlissecenek3;
    /// <summary>
    /// True once YanlisSiklar has drawn for the current question; soruSor clears it, so both
    /// elimination jokers share one draw and together leave only the correct option.
    /// </summary>
    private bool durum;
    /// <summary>
    /// Availability of each joker across the whole round, not per question; only jokerleriYenileme
    /// sets them back, and jokerkontrol reads all five to place the refill button.
    /// </summary>
    private bool bilgeyazar = true, ciftkalem = true, hizliokuma = true, sozustası = true, sairinilhami = true;
    /// <summary>
    /// Set by CiftKalem; while true a wrong pick costs only that option instead of the round, and
    /// Kontrol clears it after any answer.
    /// </summary>
    private bool ciftcevap;
    private int soruNo;
    private int score;
    private int JetonMiktari;

    /// <summary>
    /// zaman is the seconds left, zamanust the divisor for the timer bar, and kronometre the total
    /// scaled time since the scene started, which is sent with the score.
    /// </summary>
    private float zaman = 40f, zamanust, kronometre;
    /// <summary>
    /// Gates the countdown in Update; true from soruSor until an answer or the timeout stops it.
    /// </summary>
    private bool soru;

    void Start()
    {

        suretext = GameObject.Find("txtsure").GetComponent<TextMeshProUGUI>();
        jokerler = GetComponent<Jokerler>();
        sesler = GetComponent<AudioSource>();
        BtnA = GameObject.Find("BtnA").GetComponent<Button>();
        BtnB = GameObject.Find("BtnB").GetComponent<Button>();
        BtnC = GameObject.Find("BtnC").GetComponent<Button>();
        BtnD = GameObject.Find("BtnD").GetComponent<Button>();
        buttonImageA = BtnA.GetComponent<Image>();
        buttonImageB = BtnB.GetComponent<Image>();
        buttonImageC = BtnC.GetComponent<Image>();
        buttonImageD = BtnD.GetComponent<Image>();
        TxtA = GameObject.Find("CevapA").GetComponent<TextMeshProUGUI>();
        TxtB = GameObject.Find("CevapB").GetComponent<TextMeshProUGUI>();
        TxtC = GameObject.Find("CevapC").GetComponent<TextMeshProUGUI>();
        TxtD = GameObject.Find("CevapD").GetComponent<TextMeshProUGUI>();
        Sorutext = GameObject.Find("TxtSoru").GetComponent<TextMeshProUGUI>();

        // The player is taken from the object tagged "video" or one of its parents.
        videoPlayer = GameObject.FindWithTag("video").GetComponentInParent<VideoPlayer>();
        imgvideoplayer = GameObject.Find("imgvideoplayer").GetComponent<RawImage>();

        // The mode string saved in PlayerPrefs selects video questions (BenKimim) or text
        // questions for the whole round.
        if (PlayerPrefs.GetString("HangiOyun") == "BenKimim")
        {
            videolusorumu = true;
            imgvideoplayer.gameObject.SetActive(true);
            Sorutext.gameObject.SetActive(false);
        }
        else
        {
            videolusorumu = false;
            imgvideoplayer.gameObject.SetActive(false);
            Sorutext.gameObject.SetActive(true);
        }


        ImageSure = GameObject.Find("imgSure").GetComponent<Image>();

        Name = GameObject.Find("TMP_Name").GetComponent<TextMeshProUGUI>();
        Name.text = PlayerPrefs.GetString("Namebilgisi");

        Jeton = GameObject.Find("TMP_Jeton").GetComponent<TextMeshProUGUI>();
        Jeton.text = PlayerPrefs.GetInt("Jeton").ToString();
        JetonMiktari = PlayerPrefs.GetInt("Jeton");

        BtnBilgeYazar = GameObject.Find("JokerBilgeYazar").GetComponent<Button>();
        BtnCiftKalem = GameObject.Find("JokerCiftKalem").GetComponent<Button>();
        BtnHizliOkuma = GameObject.Find("JokerHizliOkuma").GetComponent<Button>();
        BtnSozUstasi = GameObject.Find("JokerSozUstası").GetComponent<Button>();
        BtnSairinIlhami = GameObject.Find("JokerSairinIlhami").GetComponent<Button>();
        BtnjokerleriYenile = GameObject.Find("JokerleriYenile").GetComponent<Button>();
        // The refill button stays hidden until jokerkontrol sees all five jokers spent.
        BtnjokerleriYenile.gameObject.SetActive(false);

        hatameajiresim = GameObject.Find("Imageshata").GetComponent<Image>();
        hatameajiresim.gameObject.SetActive(false);
        gameoverpaneli = GameObject.Find("PanelGameOver");
        // GameObject.Find only sees active objects, so these are looked up before being hidden;
        // GameOver looks up the panel's texts only after reactivating it.
        gameoverpaneli.gameObject.SetActive(false);

        // Both coroutines run side by side: one loads questions, the other keeps polling the
        // server.
        StartCoroutine(Sorular());
        StartCoroutine(CheckInternetConnectionRoutine());
    }

    /// <summary>
    /// Repeats the check forever with a five-second pause; the pause uses scaled time, so once
    /// GameOver sets timeScale to zero the loop stalls at its next wait.
    /// </summary>
    private IEnumerator CheckInternetConnectionRoutine()
    {
        while (true)
        {
            yield return StartCoroutine(CheckInternetConnection());
            yield return new WaitForSeconds(5f);
        }
    }

    private IEnumerator CheckInternetConnection()
    {
        using (UnityWebRequest request = new UnityWebRequest("https://quizhost.example/edebiyatarenasi/netkontroll0702.txt"))
        {
            request.timeout = 5;
            yield return request.SendWebRequest();

            // A connection or HTTP error status sends the player back to the first scene in the
            // build list, abandoning the round.
            if (request.result == UnityWebRequest.Result.ConnectionError || request.result == UnityWebRequest.Result.ProtocolError)
            {
                SceneManager.LoadScene(0);
            }
        }
    }

    void Update()
    {
        // Accumulates every frame regardless of soru, so the reported time includes pauses between
        // questions and loading.
        kronometre += Time.deltaTime;
        suretext.text = zaman.ToString("00.00");
        if (soru)
        {
            // When zaman reaches zero or below, the answers are locked and GameOver(0) shows the
            // time-up message; clearing soru first keeps this branch from starting GameOver again
            // on later frames.
            if (zaman > 0)
            {
                zaman -= Time.deltaTime;
                // soruSor sets zaman 40 and zamanust 41, so the bar starts just under full (40/41
                // ≈ 0.98) and empties when zaman reaches zero; HizliOkuma may raise both values.
                ImageSure.fillAmount = zaman / zamanust;
            }
            else{ soru = false; BtnPasif(); StartCoroutine(GameOver(0)); }
            
            // The colour is reapplied every frame, turning the bar red in the last ten seconds.
            if (zaman < 10f) ImageSure.color = Color.red;
            else ImageSure.color = Color.green;

        }
    }

    

    /// <summary>
    /// Posts the player name and a category label mapped from the mode key; an unknown key sends no
    /// category field. On success the JSON reply becomes sorularListesi, the order is built and the
    /// first question is asked; on failure only the error is logged, no question appears and the
    /// timer never starts.
    /// </summary>
    IEnumerator Sorular()
    {
       
            WWWForm webForm = new WWWForm();
            webForm.AddField("unity", "sorucek");
            webForm.AddField("nick", PlayerPrefs.GetString("Namebilgisi"));
        if (PlayerPrefs.GetString("HangiOyun") == "BenKimim") webForm.AddField("Kategori", "Ben Kimim");
        else if (PlayerPrefs.GetString("HangiOyun") == "KitapKurdu") webForm.AddField("Kategori", "Kitap Kurdu");
        else if (PlayerPrefs.GetString("HangiOyun") == "KahramaniBul") webForm.AddField("Kategori", "Kahramanı Bul");
        else if (PlayerPrefs.GetString("HangiOyun") == "Karisik") webForm.AddField("Kategori", "Karışık");

        using (UnityWebRequest www = UnityWebRequest.Post("https://quizhost.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", webForm))
        {
            yield return www.SendWebRequest();
            if (www.result != UnityWebRequest.Result.Success) Debug.LogError(www.error);

           
            else
            {
                yield return new WaitForSecondsRealtime(Time.deltaTime);
                sorularListesi = JsonUtility.FromJson<SoruListesi>(www.downloadHandler.text);
                sorulariSormaSırasi();
                yield return new WaitForSecondsRealtime(Time.deltaTime);
                soruSor(0);
            }
        }
        
    }

    /// <summary>
    /// Appends 0..Count-1 (three questions give 0,1,2) and then reorders the list with the Shuffle
    /// extension; because Add appends, the list has to start empty for its entries to match the
    /// bank.
    /// </summary>
    void sorulariSormaSırasi()
    {
        for (int index = 0; index < sorularListesi.Sorular.Count; index++)
        {
            sorularSirasi.Add(index);
        }
        sorularSirasi.Shuffle();
    }

    /// <summary>
    /// Resets all per-question state before showing entry soruNo of the shuffled order: jokers
    /// re-enabled, answer buttons whitened and enabled, double answer cleared, elimination draw
    /// forgotten and the clock back at 40 s. The parameter shadows the field of the same name, and
    /// Durma passes the field in.
    /// </summary>
    void soruSor(int soruNo)
    {
        jokerleriac();
        ImageSure.color = Color.green;
        soru = true;
        ciftcevap = false;
        sifirlama();
        durum = false;
        zaman = 40;
        zamanust = zaman + 1;
        ImageSure.fillAmount = 1f;
        birimSoruModel = sorularListesi.Sorular[sorularSirasi[soruNo]];

        // In video mode, or for any question whose category is Ben Kimim, the soru field is used
        // as a video URL and the text box is emptied.
        if (videolusorumu == true || birimSoruModel.kategori == "Ben Kimim")
        {
            imgvideoplayer.gameObject.SetActive(true);
            Sorutext.text = "";
            videoPlayer.url = birimSoruModel.soru;
            videoPlayer.Play();
        }
        else
        {
            imgvideoplayer.gameObject.SetActive(false);
            Sorutext.text = birimSoruModel.soru;
        }

        TxtA.text = birimSoruModel.A; TxtB.text = birimSoruModel.B; TxtC.text = birimSoruModel.C; TxtD.text = birimSoruModel.D;
    }

    /// <summary>
    /// Leaves the answer colours visible for two real seconds, then asks the question at the
    /// already advanced soruNo.
    /// </summary>
    IEnumerator Durma()
    {
        yield return new WaitForSecondsRealtime(2f);
        soruSor(soruNo);
    }

    /// <summary>
    /// Handler for the four answer buttons, where deger 1 to 4 means A to D and any other value is
    /// treated as D. Without the double-answer joker the timer stops at once; with it the clock
    /// keeps running after a wrong pick.
    /// </summary>
    public void Kontrol(int deger)
    {
        if (ciftcevap == false) soru = false;
        if (deger == birimSoruModel.cevap)
        {
            soru = false;
            BtnPasif();
            jokerlerikapat();
            sesler.PlayOneShot(dogruSesi);
            soruNo += 1;
            score += 20;
            videoPlayer.Stop();

            if (deger == 1) buttonImageA.color = Color.green; else if (deger == 2) buttonImageB.color = Color.green;
            else if (deger == 3) buttonImageC.color = Color.green; else buttonImageD.color = Color.green;

            // The double-answer joker costs 15, but a correct answer while it is active adds 10
            // back, after the pre-refund balance is reported to Jokerler.
            if (ciftcevap == true)
                {
                    jokerler.paraiadesi(JetonMiktari);
                    JetonMiktari += 10;
                    Jeton.text = JetonMiktari.ToString();
                }
            ciftcevap = false;
                
            // soruNo now counts answered questions, so matching the bank size means every question
            // was answered and GameOver(1) adds the bonus.
            if (soruNo == sorularListesi.Sorular.Count) StartCoroutine(GameOver(1));
            else StartCoroutine(Durma());
        }
        else
        {
            // With the double-answer joker, a first wrong pick only turns that option red and
            // disables it, then clears the flag so that a second wrong pick ends the round.
            if (ciftcevap == true)
            {
                if (deger == 1)
                {
                    sesler.PlayOneShot(yanlisSesi);
                    BtnA.enabled = false;
                    buttonImageA.color = Color.red;
                    ciftcevap = false;
                }
                else if (deger == 2)
                {
                    sesler.PlayOneShot(yanlisSesi);
                    BtnB.enabled = false;
                    buttonImageB.color = Color.red;
                    ciftcevap = false;
                }
                else if (deger == 3)
                {
                    sesler.PlayOneShot(yanlisSesi);
                    BtnC.enabled = false;
                    buttonImageC.color = Color.red;
                    ciftcevap = false;
                }
                else
                {
                    sesler.PlayOneShot(yanlisSesi);
                    BtnD.enabled = false;
                    buttonImageD.color = Color.red;
                    ciftcevap = false;
                }
            }
            else
            {
                    // Without the joker, a wrong pick stops the video, locks the answers, marks
                    // the pick red and the correct option green, then ends the round with the loss
                    // message.
                    videoPlayer.Stop();
                    sesler.PlayOneShot(yanlisSesi);
                    BtnPasif();

                    if (deger == 1)
                    {
                        buttonImageA.color = Color.red;
                        DogruCevap();
                    }
                    else if (deger == 2)
                    {
                        buttonImageB.color = Color.red;
                        DogruCevap();
                    }
                    else if (deger == 3)
                    {
                        buttonImageC.color = Color.red;
                        DogruCevap();
                    }
                    else
                    {
                    buttonImageD.color = Color.red;
                        DogruCevap();
                    }
                    StartCoroutine(GameOver(2));
            }

        }
    }

    /// <summary>
    /// Marks the correct option green; a cevap outside 1 to 3 colours D.
    /// </summary>
    void DogruCevap()
    {
        if (birimSoruModel.cevap == 1) buttonImageA.color = Color.green;
        else if (birimSoruModel.cevap == 2) buttonImageB.color = Color.green;
        else if (birimSoruModel.cevap == 3) buttonImageC.color = Color.green;
        else buttonImageD.color = Color.green;
    }

    /// <summary>
    /// Runs synchronously up to its first wait, so the coin award is taken from score at the moment
    /// it starts. For example, five correct answers give score 100 and 25 coins, plus 500 when
    /// deger is 1, for 525. deger 1 means all questions were answered, 2 a wrong answer, and any
    /// other value a timeout.
    /// </summary>
    IEnumerator GameOver(int deger)
    {
        jokerlerikapat();
        int eklenmesigerekenjeton = score / 4;
        yield return new WaitForSecondsRealtime(2f);
       
        gameoverpaneli.gameObject.SetActive(true);

        // These texts sit under the panel and are found only after it is reactivated, since
        // GameObject.Find skips inactive objects.
        textdkazanilanjeton = GameObject.Find("textdkazanilanjeton").GetComponent<TextMeshProUGUI>();
        textdSkor = GameObject.Find("textdSkor").GetComponent<TextMeshProUGUI>();
        textdsorusayisi = GameObject.Find("textdsorusayisi").GetComponent<TextMeshProUGUI>();

        textdkazanilanjeton.text = eklenmesigerekenjeton.ToString();
        textdSkor.text = score.ToString();
        textdsorusayisi.text = soruNo.ToString();

        btnhome = GameObject.Find("BtnHome").GetComponent<Button>();
        mesaj = GameObject.Find("Texthatamesajı").GetComponent<TextMeshProUGUI>();

        if (deger == 1)
        {
            mesaj.text = "Tebrikler Bütün Sorulara Doğru Cevap Verdiniz.";
            eklenmesigerekenjeton += 500;
            textdkazanilanjeton.text = eklenmesigerekenjeton.ToString();
        }
        else if (deger == 2) mesaj.text = "Kaybettiniz!";

        else mesaj.text = "Süre Doldu";


        // A round with no correct answers awards nothing and posts no score. The coins go to
        // Jokerler along with the local balance, which already includes spending made after
        // GameOver started, because BilgeYazarkontrol deducts after its Kontrol call.
        if (score > 0)
        {
            jokerler.jetonekleme(JetonMiktari, eklenmesigerekenjeton);

            WWWForm webForm = new WWWForm();
            webForm.AddField("unity", "puanKaydetme");
            webForm.AddField("name", Name.text);
            webForm.AddField("Skor", score);
            // Elapsed seconds are rounded down, so 93.7 s of kronometre is sent as 93.
            webForm.AddField("Sure", Mathf.FloorToInt(kronometre));
            webForm.AddField("Kategori", PlayerPrefs.GetString("HangiOyun"));

            using (UnityWebRequest www = UnityWebRequest.Post("https://quizhost.example/edebiyatarenasi/userRegisterEdebiyatArenasi0702.php", webForm))
            {
                
                yield return www.SendWebRequest();
                if (www.result != UnityWebRequest.Result.Success) Debug.LogError(www.error);
            }
           
        }

        // A zero timeScale stops Update's countdown and the scaled wait of the connection loop;
        // GoHome resets it.
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Costs 20 coins and answers the question by passing the correct option to Kontrol, which
    /// scores it and moves on; the button stays hidden until a refill. With fewer coins the error
    /// image flashes instead.
    /// </summary>
    public void BilgeYazarkontrol()
    {
        if (JetonMiktari >= 20)
        {
            BtnBilgeYazar.gameObject.SetActive(false);
            Kontrol(birimSoruModel.cevap);
            jokerler.Dogruvcevap(JetonMiktari);
            JetonMiktari -= 20;
            Jeton.text = JetonMiktari.ToString();
            bilgeyazar = false;
            jokerkontrol();
        }
        else { StartCoroutine(HataMesaji());}
        
    }

    /// <summary>
    /// Shows the not-enough-coins image for 2.5 real seconds, so it still works when timeScale is
    /// zero.
    /// </summary>
    IEnumerator HataMesaji()
    {
        hatameajiresim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2.5f);
        hatameajiresim.gameObject.SetActive(false);
    }



    /// <summary>
    /// Costs 15 coins and arms ciftcevap for the current question only, since soruSor clears it.
    /// </summary>
    public void CiftKalem()
    {
        if (JetonMiktari >= 15)
        {
            BtnCiftKalem.gameObject.SetActive(false);
            ciftcevap = true;
            jokerler.ciftcevap(JetonMiktari);
            JetonMiktari -= 15;
            Jeton.text = JetonMiktari.ToString();
            ciftkalem = false;
            jokerkontrol();
        }
        else { StartCoroutine(HataMesaji());}


    }

    /// <summary>
    /// Costs 10 coins and adds ten seconds. Below 30 s the divisor stays at 41, so 25 s becomes 35
    /// s with the bar at 35/41. From 30 s up the divisor is raised to the new time, so 35 s becomes
    /// 45 s with a full bar, which keeps fillAmount at most 1.
    /// </summary>
    public void HizliOkuma()
    {
        if (JetonMiktari >= 10)
        {
            if (zaman < 30f) zaman += 10f;
            else
            {
                zaman += 10f;
                zamanust = zaman;
            }
            BtnHizliOkuma.gameObject.SetActive(false);
            jokerler.Hizliokuma(JetonMiktari);
            JetonMiktari -= 10;
            Jeton.text = JetonMiktari.ToString();
            hizliokuma = false;
            jokerkontrol();
        }
        else { StartCoroutine(HataMesaji());}


    }

    /// <summary>
    /// Costs 5 coins and removes the first drawn wrong option: its button stops reacting and its
    /// text is cleared.
    /// </summary>
    public void SozUstasi()
    {
        if (JetonMiktari >= 5)
        {
            // The draw is made once per question, so whichever elimination joker comes first
            // creates it and the other reuses it.
            if (durum == false) YanlisSiklar();
            BtnSozUstasi.gameObject.SetActive(false);
            if (Yanlissecenek1 == 1) {BtnA.enabled = false; TxtA.text = ""; }
            else if (Yanlissecenek1 == 2) {BtnB.enabled = false;TxtB.text = ""; }
            else if (Yanlissecenek1 == 3) { BtnC.enabled = false; TxtC.text = "";}
            else {BtnD.enabled = false; TxtD.text = ""; }

            jokerler.Sozustasi(JetonMiktari);
            JetonMiktari -= 5;
            Jeton.text = JetonMiktari.ToString();
            sozustası = false;
            jokerkontrol();
        }
        else { StartCoroutine(HataMesaji());}


    }
    
    /// <summary>
    /// Costs 10 coins and removes the second and third drawn wrong options; used together with
    /// SozUstasi, only the correct option remains.
    /// </summary>
    public void SarinIlhami()
    {
        if (JetonMiktari >= 10)
        {
            if (durum == false) YanlisSiklar();
            BtnSairinIlhami.gameObject.SetActive(false);
            if (Yanlissecenek2 == 1) { BtnA.enabled = false; TxtA.text = "";}
            else if (Yanlissecenek2 == 2) { BtnB.enabled = false; TxtB.text = "";}
            else if (Yanlissecenek2 == 3) { BtnC.enabled = false; TxtC.text = "";}
            else { BtnD.enabled = false; TxtD.text = ""; }

            if (Yanlissecenek3 == 1) {  BtnA.enabled = false; TxtA.text = ""; }
            else if (Yanlissecenek3 == 2) {  BtnB.enabled = false; TxtB.text = ""; }
            else if (Yanlissecenek3 == 3) {BtnC.enabled = false; TxtC.text = "";}
            else {  BtnD.enabled = false; TxtD.text = "";}

            jokerler.Sairinilhami(JetonMiktari);
            JetonMiktari -= 10;
            Jeton.text = JetonMiktari.ToString();
            sairinilhami = false;
            jokerkontrol();
        }
        else { StartCoroutine(HataMesaji());}


    }
    /// <summary>
    /// Picks the three wrong options in random order. Random.Range with ints excludes its upper
    /// bound, so indices stay in range as the list shrinks. With cevap 3 the template is 1,2,4:
    /// index 1 gives 2 and leaves 1,4, index 0 then gives 1, and the 4 left over becomes the third.
    /// </summary>
    void YanlisSiklar()
    {
        //2-3-4 Doğru cevabın 1 olduğu durum
        //1-3-4 Doğru cevabın 2 olduğu durum
        //1-2-4 Doğru cevabın 3 olduğu durum
        //1-2-3 Doğru cevabın 4 olduğu durum
        durum = true;
        List<int> sablon1 = new List<int>() { 2, 3, 4 };
        List<int> sablon2 = new List<int>() { 1, 3, 4 };
        List<int> sablon3 = new List<int>() { 1, 2, 4 };
        List<int> sablon4 = new List<int>() { 1, 2, 3 };

        if (birimSoruModel.cevap == 1)
        {
            int random = UnityEngine.Random.Range(0, sablon1.Count);
            Yanlissecenek1 = sablon1[random];
            sablon1.RemoveAt(random);
            random = UnityEngine.Random.Range(0, sablon1.Count);
            Yanlissecenek2 = sablon1[random];
            sablon1.RemoveAt(random);
            Yanlissecenek3 = sablon1[0];
        }
        
        else if (birimSoruModel.cevap == 2)
        {
            int random = UnityEngine.Random.Range(0, sablon2.Count);
            Yanlissecenek1 = sablon2[random];
            sablon2.RemoveAt(random);
            random = UnityEngine.Random.Range(0, sablon2.Count);
            Yanlissecenek2 = sablon2[random];
            sablon2.RemoveAt(random);
            Yanlissecenek3 = sablon2[0];
        }

        else if (birimSoruModel.cevap == 3)
        {
            int random = UnityEngine.Random.Range(0, sablon3.Count);
            Yanlissecenek1 = sablon3[random];
            sablon3.RemoveAt(random);
            random = UnityEngine.Random.Range(0, sablon3.Count);
            Yanlissecenek2 = sablon3[random];
            sablon3.RemoveAt(random);
            Yanlissecenek3 = sablon3[0];
        }

        else
        {
            int random = UnityEngine.Random.Range(0, sablon4.Count);
            Yanlissecenek1 = sablon4[random];
            sablon4.RemoveAt(random);
            random = UnityEngine.Random.Range(0, sablon4.Count);
            Yanlissecenek2 = sablon4[random];
            sablon4.RemoveAt(random);
            Yanlissecenek3 = sablon4[0];
        }
    }

    /// <summary>
    /// Called from soruSor to clear the previous question's green and red marks and re-enable the
    /// answer buttons.
    /// </summary>
    void sifirlama()
    {
        buttonImageA.color = Color.white;
        buttonImageB.color = Color.white;
        buttonImageC.color = Color.white;
        buttonImageD.color = Color.white;
        BtnAktif();
    }

    /// <summary>
    /// Toggles Button components rather than object activity, so hidden joker objects stay hidden;
    /// the BilgeYazar component is re-enabled here as well.
    /// </summary>
    void BtnAktif()
    {
        BtnA.enabled = true;
        BtnB.enabled = true;
        BtnC.enabled = true;
        BtnD.enabled = true;
        BtnBilgeYazar.enabled = true;

    }

    /// <summary>
    /// Locks only the four answer buttons; jokerlerikapat handles the joker buttons.
    /// </summary>
    void BtnPasif()
    {
        BtnA.enabled = false;
        BtnB.enabled = false;
        BtnC.enabled = false;
        BtnD.enabled = false;

    }

    /// <summary>
    /// Reactivates the five joker objects without touching availability flags or coins.
    /// </summary>
    void jokerleriyenile()
    {
        BtnBilgeYazar.gameObject.SetActive(true);
        BtnCiftKalem.gameObject.SetActive(true);
        BtnHizliOkuma.gameObject.SetActive(true);
        BtnSairinIlhami.gameObject.SetActive(true);
        BtnSozUstasi.gameObject.SetActive(true);
    }

    /// <summary>
    /// Turns off clicks on every joker button, refill included, while a result is shown;
    /// jokerleriac undoes this at the next question.
    /// </summary>
    void jokerlerikapat()
    {
        BtnBilgeYazar.enabled = false;
        BtnSozUstasi.enabled = false;
        BtnSairinIlhami.enabled = false;
        BtnHizliOkuma.enabled =false;
        BtnCiftKalem.enabled = false;
        BtnjokerleriYenile.enabled = false;
    }

    void jokerleriac()
    {
        BtnBilgeYazar.enabled = true;
        BtnSozUstasi.enabled = true;
        BtnSairinIlhami.enabled = true;
        BtnHizliOkuma.enabled = true;
        BtnCiftKalem.enabled = true;
        BtnjokerleriYenile.enabled = true;
    }

    /// <summary>
    /// Hides the refill button when all five jokers are available and shows it only when all five
    /// are used; in mixed states its visibility is left as it was.
    /// </summary>
    void jokerkontrol()
    {
        if (bilgeyazar == true && hizliokuma == true && ciftkalem == true && sozustası == true && sairinilhami == true)
        BtnjokerleriYenile.gameObject.SetActive(false);

        if(bilgeyazar == false && hizliokuma == false && ciftkalem == false && sozustası == false && sairinilhami == false)
            BtnjokerleriYenile.gameObject.SetActive(true);
    }
    /// <summary>
    /// Costs 60 coins and restores all five jokers for the rest of the round; like the single
    /// jokers, it reports the balance from before the deduction to Jokerler.
    /// </summary>
    public void jokerleriYenileme()
    {
        if (JetonMiktari < 60) { StartCoroutine(HataMesaji()); return; }
        bilgeyazar = true;
        ciftkalem = true;
        hizliokuma = true;
        sozustası = true;
        sairinilhami = true;
        BtnjokerleriYenile.gameObject.SetActive(false);
        BtnBilgeYazar.gameObject.SetActive(true);
        BtnCiftKalem.gameObject.SetActive(true);
        BtnSozUstasi.gameObject.SetActive(true);
        BtnSairinIlhami.gameObject.SetActive(true);
        BtnHizliOkuma.gameObject.SetActive(true);
        jokerler.Jetonlarıyenileveritabani(JetonMiktari);
        JetonMiktari -= 60;
        Jeton.text = JetonMiktari.ToString();
    }

    /// <summary>
    /// Restores normal time before loading the main menu, since GameOver left timeScale at zero.
    /// </summary>
    public void GoHome()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("AnaMenu");
      
    }
}
