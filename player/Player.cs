// The engine player's part: builds each scene's script, runs frames and takes a person's typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// The order gives the index that SceneManager.LoadScene(int) looks up, and the first entry
    /// starts when Main gets no argument.
    /// </summary>
    public static readonly (string name, Type script)[] Scenes =
    {
        ("Acilis", typeof(acilisyonetim)), ("Giris", typeof(GirisEkranı)), ("AnaMenu", typeof(yonetici)),
        ("Sorular", typeof(SorularYonetici)), ("YuksekSkorlar", typeof(YuksekSkorlarYonetici)), ("DropdownSample", typeof(DropdownSample)),
    };

    static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : Scenes[0].name);
        // Each input line runs as one command; when input ends the quit handlers run and
        // PlayerPrefs is written.
        string line;
        while ((line = Console.ReadLine()) != null) Do(line);
        Quit();
    }

    public static void Start(string scene)
    {
        Host.Scenes = Scenes;
        Host.Load(scene);
        // One frame runs at once, so the new scene's scripts get Start before any command.
        Host.Frame();
    }

    public static void Quit()
    {
        // The list is copied first because a handler may create objects, as Find does for a
        // missing name, and that would change the list mid-loop.
        foreach (var script in Host.Scripts.ToArray()) Host.Send(script, "OnApplicationQuit");
        PlayerPrefs.Save();
    }

    public static void Do(string line)
    {
        // The line splits into at most three pieces, so the text keeps its spaces: "type InputName
        // a b" types "a b".
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        var frames = 1;
        switch (words.FirstOrDefault())
        {
            case "type":
                foreach (var c in GameObject.Find(words[1]).GetComponents<Behaviour>())
                {
                    if (c is TMP_InputField field) field.text = words.Length > 2 ? words[2] : "";
                    if (c is TMP_Dropdown dropdown) dropdown.value = int.Parse(words[2]);
                }
                break;
            case "click":
                // Later words become int arguments, so "click Skorgetir 2" passes 2.
                var args = words.Skip(2).Select(n => (object)int.Parse(n)).ToArray();
                // Any stops at the first script that has the method, so only one script is called,
                // and that holds even if the method threw.
                if (!Host.Scripts.ToArray().Any(s => Host.Send(s, words[1], args))) Console.WriteLine("no method " + words[1]);
                break;
            case "wait":
                // Seconds are divided by the fixed 0.02 s step: "wait 0.2" runs 10 frames and
                // "wait 2.5" runs 125.
                frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.unscaledDeltaTime);
                break;
            case "pause":
            case "resume":
                foreach (var script in Host.Scripts.ToArray()) Host.Send(script, "OnApplicationPause", words[0] == "pause");
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: type NAME TEXT, click METHOD [N], wait SECONDS, pause, resume, show");
                break;
        }
        for (var i = 0; i < frames; i++) Host.Frame();
    }

    static void Show()
    {
        foreach (var o in Host.Objects)
        {
            var parts = new List<string> { o.name + ":" };
            if (!o.activeSelf) parts.Add("hidden");
            foreach (var c in o.GetComponents<Behaviour>())
            {
                // Unlisted components give null and are dropped at the join, so an active object
                // without text prints just "name:".
                parts.Add(c switch
                {
                    Text t => "\"" + t.text + "\"",
                    TextMeshProUGUI t => "\"" + t.text + "\"",
                    TMP_InputField t => "\"" + t.text + "\"",
                    TMP_Dropdown d => "value " + d.value,
                    Image i => i.color + " fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture),
                    _ => null,
                });
                if (!c.enabled) parts.Add("disabled");
            }
            Console.WriteLine(string.Join(" ", parts.Where(p => p != null)));
        }
    }
}
