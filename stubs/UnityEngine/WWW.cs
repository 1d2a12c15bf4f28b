// Stand-in for the Unity engine: WWW, a real HTTP GET on a background thread (Host.WebBase redirects it)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine;

public class WWW
{
    volatile bool done;
    string err, body = "";

    public WWW(string url)
    {
        this.url = url;
        string target = url;
        if (!string.IsNullOrEmpty(Host.WebBase) && Uri.TryCreate(url, UriKind.Absolute, out var u))
            target = Host.WebBase.TrimEnd('/') + u.PathAndQuery;
        new Thread(() => Get(target)) { IsBackground = true }.Start();
    }

    public string url { get; private set; }
    public bool isDone => done;
    public string error => done ? err : null;
    public string text => done ? body : "";

    void Get(string target)
    {
        try
        {
            var request = (HttpWebRequest)WebRequest.Create(target);
            // Requests here time out after 10 s, while Unity's WWW has no timeout.
            request.Timeout = 10000;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                body = reader.ReadToEnd();
        }
        catch (WebException e) when (e.Response is HttpWebResponse r)
        {
            err = (int)r.StatusCode + " " + r.StatusDescription;
            using (var reader = new StreamReader(r.GetResponseStream(), Encoding.UTF8)) body = reader.ReadToEnd();
        }
        catch (Exception e)
        {
            err = e.Message;
        }
        done = true;
    }

    // like a WWW form: letters, digits and -_. stay, a space becomes '+', the rest %xx of its UTF-8 bytes
    public static string EscapeURL(string s)
    {
        var sb = new StringBuilder();
        foreach (byte b in Encoding.UTF8.GetBytes(s ?? ""))
        {
            char c = (char)b;
            if (c < 128 && (char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '.')) sb.Append(c);
            else if (c == ' ') sb.Append('+');
            else sb.Append('%').Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
