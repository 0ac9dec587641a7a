using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;

// The tests share one site and one database (settings rows, the mail account): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A browser on the running site: keeps its cookies, follows redirects, posts a page's form back
/// with its hidden fields, and reads alerts. Db talks to the site's database.
/// </summary>
public class Browser
{
    public static readonly string Site = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Site) };
    public string Html = "";
    public string Url = "";

    public string Get(string path)
    {
        return Read(client.GetAsync(path).Result);
    }

    /// <summary>
    /// Posts the form of the last page read back to it as a browser would (hidden fields, text
    /// values, checked boxes, selected options), with fields set or added.
    /// </summary>
    public string Post(params (string name, string value)[] fields)
    {
        return Read(client.PostAsync(Url, new FormUrlEncodedContent(Form(fields))).Result);
    }

    /// <summary>Posts the form back as the async postback of control target in UpdatePanel panel, as the page's script does.</summary>
    public string PostAsync(string panel, string target)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, Url) { Content = new FormUrlEncodedContent(Form(new[] { ("__EVENTTARGET", target), ("ScriptManager1", panel + "|" + target), ("__ASYNCPOST", "true") })) };
        request.Headers.Add("X-MicrosoftAjax", "Delta=true");
        return Read(client.SendAsync(request).Result);
    }

    /// <summary>Posts the form back as Post does, as multipart with a file in the file input named input.</summary>
    public string Upload(string input, string fileName, string contentType, byte[] content, params (string name, string value)[] fields)
    {
        var form = new MultipartFormDataContent();
        foreach (var f in Form(fields))
        {
            form.Add(new StringContent(f.Value), "\"" + f.Key + "\"");
        }
        var file = new ByteArrayContent(content);
        file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
        form.Add(file, "\"" + input + "\"", "\"" + fileName + "\"");
        return Read(client.PostAsync(Url, form).Result);
    }

    Dictionary<string, string> Form((string name, string value)[] fields)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
        {
            string name = Attr(m.Value, "name"), type = Attr(m.Value, "type") ?? "text";
            if (name != null && !m.Value.Contains("disabled=") && type != "submit" && type != "image" && ((type != "radio" && type != "checkbox") || m.Value.Contains("checked=")))
            {
                form[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""));
            }
        }
        foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var option = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            if (!option.Success) option = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
            if (option.Success) form[m.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
        }
        foreach (var f in fields)
        {
            form[f.name] = f.value;
        }
        return form;
    }

    static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? m.Groups[1].Value : null;
    }

    string Read(HttpResponseMessage response)
    {
        Url = response.RequestMessage.RequestUri.ToString();
        Html = response.Content.ReadAsStringAsync().Result;
        return Html;
    }

    /// <summary>The texts of the alert() calls in the last page read.</summary>
    public string[] Alerts => Regex.Matches(Html, @"alert\('((?:[^'\\]|\\.)*)'\)").Select(m => m.Groups[1].Value).ToArray();

    /// <summary>Follows the link of the last page read whose text is text, as a click would.</summary>
    public string Follow(string text)
    {
        string href = Regex.Match(Html, "<a href=[\"']([^\"']*)[\"'][^>]*>" + Regex.Escape(text) + "</a>").Groups[1].Value;
        return Get(new Uri(new Uri(Url), WebUtility.HtmlDecode(href)).ToString());
    }

    public void SignIn(string aID, string pwd = "admin123")
    {
        Get("Default.aspx");
        Post(("txt_aID", aID), ("txt_aPwd", pwd), ("btn_login", "登录"));
    }

    /// <summary>A new account of the given group and role, its password the first administrator's.</summary>
    public static string Account(string group, string role, string oID = "system", string state = "正常")
    {
        string aID = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
        Db.Execute("insert into tb_admin(aID,aPwd,aName,aLimit,aLimitBelong,roleID,aState,oID) select @a,aPwd,@a,@r,@g,(select roleID from tb_role where roleName=@r),@s,@o from tb_admin where aID='admin'",
            ("@a", aID), ("@r", role), ("@g", group), ("@s", state), ("@o", oID));
        return aID;
    }
}

public static class Db
{
    const string ConStr = "server=127.0.0.1;user id=hosting;password=hosting;database=hosting";

    static MySqlCommand Command(MySqlConnection con, string sql, (string, object)[] values)
    {
        var cmd = new MySqlCommand(sql, con);
        foreach (var (name, value) in values)
        {
            cmd.Parameters.AddWithValue(name, value);
        }
        return cmd;
    }

    public static int Execute(string sql, params (string, object)[] values)
    {
        using var con = new MySqlConnection(ConStr);
        con.Open();
        return Command(con, sql, values).ExecuteNonQuery();
    }

    public static object Scalar(string sql, params (string, object)[] values)
    {
        using var con = new MySqlConnection(ConStr);
        con.Open();
        return Command(con, sql, values).ExecuteScalar();
    }
}
