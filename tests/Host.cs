using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in static fields: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What Unity does for a scene here: loads the level, and makes the objects its scene file would hold.</summary>
static class Host
{
    /// <summary>
    /// The level change takes effect on the next frame.
    /// </summary>
    public static void Load(string level)
    {
        Application.LoadLevel(level);
        Engine.Frame();
    }

    public static GameObject Object(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

    /// <summary>
    /// Starts inactive, so a test can see the script turn it on.
    /// </summary>
    public static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>
    /// The object is named after the last path part ("Spears/Spear" gives "Spear"). It is
    /// registered under the full path for Resources to find.
    /// </summary>
    public static GameObject Prefab(string path)
    {
        var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Resources.Add(path, prefab);
        return prefab;
    }

    public static Text Text(string name) => new GameObject(name).AddComponent<Text>();

    /// <summary>Serves the body as a version text on 127.0.0.1; with no body, a URL there that nothing answers.</summary>
    public static string Serve(string body = null)
    {
        // Port 0 lets the system pick a free port. The probe is stopped so that port is left
        // unused, or free for the HttpListener.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        if (body == null) return url + "version.txt";
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        // Answers every request with the same body until the process ends.
        Task.Run(async () =>
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
                context.Response.Close();
            }
        });
        return url + "version.txt";
    }
}
