// Stand-in for the game's time server (used when ZendaRaFramework.useServerTime is on): a small
// HTTP server on 127.0.0.1 answering every GET with the JSON of WebDataModel.TimestampModel.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// The time server stand-in (not Unity API). Every GET is answered
/// {"status":true,"time":N}, N being the whole seconds from the zero point to DateTime.Now, the
/// same reckoning the game uses when it has no server (DateTime.Now - TimeManager.TimeZeroPoint).
/// The game reaches it through the setting GAME_TIME_SERVER_URL.
/// </summary>
public static class TimeServerStandIn
{
    private static HttpListener listener;
    private static DateTime zeroPoint;

    /// <summary>
    /// Starts the server on a free port of 127.0.0.1 and returns its address
    /// "http://127.0.0.1:PORT/time". zero is the time zero point (default 1970-01-01, unspecified
    /// kind, like DateTime.Now's reckoning). A running server is stopped first.
    /// </summary>
    public static string Start(DateTime? zero = null)
    {
        Stop();
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        zeroPoint = zero ?? new DateTime(1970, 1, 1);
        var l = new HttpListener();
        l.Prefixes.Add("http://127.0.0.1:" + port + "/");
        l.Start();
        listener = l;
        var thread = new Thread(() => Serve(l));
        thread.IsBackground = true;
        thread.Start();
        return "http://127.0.0.1:" + port + "/time";
    }

    /// <summary> Stops the server if it runs. </summary>
    public static void Stop()
    {
        if (listener != null)
        {
            listener.Close();
            listener = null;
        }
    }

    /// <summary> The seconds the server answers now. </summary>
    public static long Now
    {
        get { return (long)(DateTime.Now - zeroPoint).TotalSeconds; }
    }

    private static void Serve(HttpListener l)
    {
        while (l.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = l.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                HttpListenerResponse response = context.Response;
                if (context.Request.HttpMethod == "GET")
                {
                    string text = "{\"status\":true,\"time\":" + Now + "}";
                    Console.WriteLine("[TimeServer] answered " + text);
                    byte[] body = Encoding.UTF8.GetBytes(text);
                    response.StatusCode = 200;
                    response.ContentType = "application/json";
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    response.StatusCode = 405;
                }
                response.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
