using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

/// <summary>Job 11: the cross-promotion banner from the promo server.</summary>
public class PromoTests
{
    [Fact]
    public void BannerFromTheServerIsShownAndOpensItsLink()
    {
        using (var server = new HttpListener())
        using (var player = new Player())
        {
            string host = "http://127.0.0.1:" + new Random().Next(20000, 40000);
            server.Prefixes.Add(host + "/");
            server.Start();
            Task.Run(() => Serve(server, host));
            player.Environment["WWW_HOST_OVERRIDE"] = "http://www.promo-banners.example=" + host;

            // The banner shows the second time the main menu is shown (Play, then Back), after its delay.
            string output = player.Play("frames 40", "tap 112 60", "tap 112 60", "frames 100", "screen", "tap 184 260");

            Assert.Contains("button ButtonBunny at (184, 260) size 200x80 Up", Player.LastScreen(output));
            Assert.Contains("OpenURL: http://promo.example/game", output);
        }
    }

    /// <summary>The promo server: the banner description, then its 200x80 image (a PNG header).</summary>
    private static void Serve(HttpListener server, string host)
    {
        byte[] xml = Encoding.UTF8.GetBytes("<bunner><show>1</show><source>" + host + "/banner.png</source><url>http://promo.example/game</url><x>-1</x><y>-1</y></bunner>");
        byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 200, 0, 0, 0, 80, 8, 2, 0, 0, 0 };
        while (server.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = server.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            byte[] body = context.Request.Url.AbsolutePath.EndsWith(".png") ? png : xml;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
