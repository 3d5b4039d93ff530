// Stand-in for the game's server (its PHP endpoint and its connection-check text file): answers every request from
// what it stores in memory, seeded at start from data.json beside it, and prints a line for each request as its log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class User { public string mail, name, sifre, role; public int balance; }
public class Score { public string kullanciadi, Kategori; public int puan, Sure; }
public class Question { public string kategori, soru, A, B, C, D; public int cevap; }
public class Data { public int startBalance; public List<User> users; public List<Score> scores; public List<Question> questions; }

public static class Server
{
    static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

    static void Main()
    {
        var port = int.Parse(Environment.GetEnvironmentVariable("SERVER_PORT") ?? "5080");
        Start(port);
        Console.WriteLine("server: http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port)
    {
        var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), json);
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                var path = context.Request.Url.AbsolutePath;
                Console.WriteLine("server: " + path + " " + string.Join(" ", form.AllKeys.Select(k => k + "=" + form[k])));
                try
                {
                    var answer = path.EndsWith("netkontroll0702.txt") ? "baglanti var" : Answer(data, form["unity"], k => form[k]);
                    var bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(bytes);
                }
                catch (Exception e) { context.Response.StatusCode = 500; Console.WriteLine("server: " + e.Message); }
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static string Answer(Data data, string action, Func<string, string> f)
    {
        var user = data.users.FirstOrDefault(u => u.name == f("name"));
        switch (action)
        {
            case "mailkontrol": return data.users.Any(u => u.mail == f("mail")) ? "mail var" : "mail yok";
            case "namekontrol": return user != null ? "isim var" : "isim yok";
            case "kayit":
                data.users.Add(new User { mail = f("mail"), name = f("name"), sifre = f("sifre"), role = "1", balance = data.startBalance });
                return "Kayit tamam";
            case "giris":
                var byMail = f("hangisi") == "1";
                user = data.users.FirstOrDefault(u => (byMail ? u.mail : u.name) == f("mailorname") && u.sifre == f("sifre"));
                return user == null ? "Giris Basarisiz" : "Giris Basarili " + f("mailorname") + " " + (byMail ? user.name : user.mail);
            case "maililekontrol": return user != null && user.mail == f("mail") ? "kayitvar" : "kayityok";
            case "Jetoncek": return user.balance.ToString();
            case "Rol": return user.role;
            case "sorucek":
                return JsonSerializer.Serialize(new { Sorular = data.questions.Where(q => f("Kategori") == "Karışık" || q.kategori == f("Kategori")) }, json);
            case "puanKaydetme":
                data.scores.Add(new Score { kullanciadi = f("name"), puan = int.Parse(f("Skor")), Sure = int.Parse(f("Sure")), Kategori = f("Kategori") });
                return "Kayit tamam";
            case "puan":
                var best = data.scores.Where(s => s.Kategori == f("Kategori")).OrderByDescending(s => s.puan).Take(10);
                return JsonSerializer.Serialize(new { Skorlar = best.Select(s => new { s.kullanciadi, s.puan }) });
            case "JetonDusumu":
                user.balance = int.Parse(f("Jeton"));
                return "Jeton tamam";
            case "nasiloynanir": return "tamam";
            default: throw new ArgumentException("bilinmeyen istek: " + action);
        }
    }
}
