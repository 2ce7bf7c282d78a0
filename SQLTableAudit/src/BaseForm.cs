using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Base of the program's forms; it posts form data over HTTP for them.
/// </summary>
public class BaseForm : Form
{
    /// <summary>
    /// Posts the url-encoded data (null posts an empty body) and returns the response body. Only
    /// http and https addresses are taken; any failure throws.
    /// </summary>
    protected string GetContentFromWebPost(string url, string data)
    {
        var request = WebRequest.CreateHttp(url);
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        var body = Encoding.UTF8.GetBytes(data ?? string.Empty);
        using (var stream = request.GetRequestStream())
        {
            stream.Write(body, 0, body.Length);
        }
        using (var response = request.GetResponse())
        using (var reader = new StreamReader(response.GetResponseStream()))
        {
            return reader.ReadToEnd();
        }
    }

    /// <summary>
    /// Posts like GetContentFromWebPost; nobody waits for the answer, so a failure is dropped.
    /// </summary>
    protected void GetResultFromWebPostFireAndForget(string url, string data)
    {
        try
        {
            GetContentFromWebPost(url, data);
        }
        catch (Exception)
        {
        }
    }
}
