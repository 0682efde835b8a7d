// Stand-in for the cross-promotion ad service (AdsWL.Server): an HTTP server on this machine's
// loopback at a free port. A request for a .png gets the image of that name in its folder; any
// other request gets the setup (setup.xml) in the service's reply {"rc":0,"msg":"ok","data":"..."}.
// The engine's WWW sends http(s) requests to the base address in GAME_ADS_SERVER.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public static class AdServer
{
    /// <summary>Serves the files in folder; returns the base address (http://127.0.0.1:PORT).</summary>
    public static string Start(string folder)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(() => { while (true) Answer(listener.AcceptTcpClient(), folder); });
        return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static void Answer(TcpClient client, string folder)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream);
            string name = Path.GetFileName(reader.ReadLine().Split(' ')[1].Split('?')[0]);
            while (reader.ReadLine() is string header && header.Length > 0) { }
            string file = Path.Combine(folder, name);
            string status = "200 OK";
            byte[] body;
            if (!name.EndsWith(".png"))
                body = Encoding.UTF8.GetBytes("{\"rc\":0,\"msg\":\"ok\",\"data\":" + JsonSerializer.Serialize(File.ReadAllText(Path.Combine(folder, "setup.xml"))) + "}");
            else if (File.Exists(file)) body = File.ReadAllBytes(file);
            else { status = "404 Not Found"; body = new byte[0]; }
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
