// Stand-in for the studio's web server (a game's server, not rebuilt): on 127.0.0.1 it answers a GET
// for any host with the file named by the request path's last segment from its folder (stubs/www/),
// 404 otherwise. Runs reach it as their HTTP proxy: http_proxy=http://127.0.0.1:PORT.
// Usage: dotnet run --project stubs/WebServer -- [PORT] [FOLDER]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class WebServer
{
    public static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 8080);
        listener.Start();
        Console.WriteLine("Serving on " + listener.LocalEndpoint);
        Serve(listener, args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "www"));
    }

    public static void Serve(TcpListener listener, string folder)
    {
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Answer(client, folder)).Start();
        }
    }

    static void Answer(TcpClient client, string folder)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            var reader = new StreamReader(stream);
            var request = (reader.ReadLine() ?? string.Empty).Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            var path = request.Length > 1 ? request[1].Split('?')[0] : string.Empty;
            var name = Path.GetFileName(Uri.UnescapeDataString(path));
            var file = Path.Combine(folder, name);
            bool found = request[0] == "GET" && name.Length > 0 && File.Exists(file);
            var body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
            var head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(body);
        }
    }
}
