/*
 * Drives the site over HTTP as a browser would, and reaches its MySQL database directly, for the
 * tests. Each Site holds one HttpClient with its own cookie container, so the session Login opens
 * carries over to later calls. Send stores the final URL, bytes, text and Content-Disposition of
 * each response, and Fields, Options, Tag, Table, Alert and Workbook all parse that latest
 * response. Post rebuilds the form from the current Html and posts to the current Url, so it needs
 * a form page loaded first. Exec and Rows open a fresh connection per call, separate from any
 * session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SiteTests
{
    /// <summary>
    /// One browser session on the running site: it keeps the cookie, and posts a page's form back
    /// with every field a browser would send (hidden fields, text boxes, selected options, ticked
    /// boxes; disabled ones left out), overridden by the values a test gives.
    /// </summary>
    public class Site
    {
        /// <summary>
        /// SITE_URL overrides the default base, and relative paths given to Get and Post resolve
        /// against it.
        /// </summary>
        public static readonly string Base = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
        public const string Db = "server=127.0.0.1;port=3306;database=sybevan;uid=sybevan;pwd=sybevan;SslMode=None";

        /// <summary>
        /// The handler's cookie container keeps the session cookie for this instance only; slow
        /// exports get up to three minutes.
        /// </summary>
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Base), Timeout = TimeSpan.FromMinutes(3) };
        /// <summary>
        /// Html, Url, Body and Disposition always describe the last response and are overwritten by
        /// the next request.
        /// </summary>
        public string Html = "";
        public Uri Url;
        public byte[] Body = new byte[0];
        public string Disposition = "";

        public static Site Login(string user, string password)
        {
            var site = new Site();
            // The login page is fetched first so its hidden fields are there for Post to send
            // back.
            site.Get("Account/Login.aspx");
            // The button is named explicitly because Fields leaves out submit inputs. The login
            // result is not checked here.
            site.Post(new() { ["txtUserId"] = user, ["txtPassword"] = password, ["btnLogin"] = "Log in" });
            return site;
        }

        public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

        /// <summary>Posts the current page's form with these values over the browser's own.</summary>
        public string Post(Dictionary<string, string> values)
        {
            var fields = Fields();
            // Test values replace the form's own values or add fields it lacks.
            foreach (var kv in values) fields[kv.Key] = kv.Value;
            // Url is the address after any redirect, so the post goes back to the page actually
            // shown.
            return Send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = new FormUrlEncodedContent(fields) });
        }

        /// <summary>Presses a Button (or, as name.x/name.y, an ImageButton).</summary>
        public string Click(string button, Dictionary<string, string> values = null, bool image = false)
        {
            // A copy, so the caller's dictionary is not left holding this button's name when it is
            // reused for another press.
            var v = new Dictionary<string, string>(values ?? new());
            // The server recognises which button was pressed by its name being posted: an image
            // button sends name.x and name.y coordinates, any other button sends its name with any
            // value.
            if (image) { v[button + ".x"] = "5"; v[button + ".y"] = "5"; } else v[button] = "x";
            return Post(v);
        }

        /// <summary>Changes an AutoPostBack control, as its onchange script does.</summary>
        public string Change(string control, string value, Dictionary<string, string> values = null)
        {
            // Setting __EVENTTARGET to the control is what makes the server raise its change
            // event, as the postback script would.
            var v = new Dictionary<string, string>(values ?? new()) { [control] = value, ["__EVENTTARGET"] = control, ["__EVENTARGUMENT"] = "" };
            return Post(v);
        }

        string Send(HttpRequestMessage request)
        {
            // HttpClient follows redirects by default, so RequestMessage.RequestUri is the final
            // address, not the one requested.
            var response = client.Send(request);
            Url = response.RequestMessage.RequestUri;
            // The raw bytes are kept for Workbook; Html is the same bytes read as UTF-8, even when
            // the response is a file.
            Body = response.Content.ReadAsByteArrayAsync().Result;
            // NonValidated reads the header as sent; it is "" when absent, so Contains checks on
            // it simply fail.
            Disposition = response.Content.Headers.NonValidated.TryGetValues("Content-Disposition", out var d) ? d.ToString() : "";
            Html = System.Text.Encoding.UTF8.GetString(Body);
            return Html;
        }

        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                // An input with no type attribute counts as a text box.
                string tag = m.Value, type = Attr(tag, "type") ?? "text", name = Attr(tag, "name");
                // Any "disabled" text in the tag drops the field. Buttons are skipped because a
                // browser posts only the one pressed, which Click adds.
                if (name == null || tag.Contains("disabled") || type == "submit" || type == "image" || type == "button") continue;
                // Unticked boxes and radios are left out, as a browser leaves them out.
                if ((type == "checkbox" || type == "radio") && !tag.Contains("checked")) continue;
                // A ticked checkbox with no value posts "on".
                fields[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            foreach (Match m in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name == null || m.Groups[1].Value.Contains("disabled")) continue;
                var options = Regex.Matches(m.Groups[2].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase).Select(o => o.Value).ToList();
                // When no option is marked selected, the first one is posted, as a browser does
                // for a single-choice list; a list with no options posts nothing.
                var chosen = options.FirstOrDefault(o => o.Contains("selected")) ?? options.FirstOrDefault();
                if (chosen != null) fields[name] = WebUtility.HtmlDecode(Attr(chosen, "value") ?? "");
            }
            foreach (Match m in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                // Leading line breaks are dropped from textarea content before it is posted.
                if (name != null) fields[name] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            }
            return fields;
        }

        static string Attr(string tag, string name)
        {
            // Only double-quoted attributes are found, and the first match in the tag wins.
            var m = Regex.Match(tag, @"\b" + name + @"\s*=\s*""([^""]*)""", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>The text of the page's alert('...'), or null.</summary>
        public string Alert()
        {
            // Returns only the first alert, cut at its first single quote.
            var m = Regex.Match(Html, @"alert\('([^']*)'\)");
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>The options of a list, as (value, text, selected).</summary>
        public List<(string Value, string Text, bool Selected)> Options(string name)
        {
            // An absent list leaves the group empty, so the result is an empty list rather than
            // null.
            var m = Regex.Match(Html, @"<select\b[^>]*name=""" + Regex.Escape(name) + @"""[^>]*>(.*?)</select>", RegexOptions.Singleline);
            return Regex.Matches(m.Groups[1].Value, @"<option\b([^>]*)>(.*?)</option>", RegexOptions.Singleline)
                .Select(o => (WebUtility.HtmlDecode(Attr(o.Groups[1].Value, "value") ?? ""), WebUtility.HtmlDecode(o.Groups[2].Value), o.Groups[1].Value.Contains("selected"))).ToList();
        }

        /// <summary>The tag that opens the element with this id, or null when the page lacks it.</summary>
        public string Tag(string id)
        {
            // Only lowercase tag names and an exact id match are found; the first match is
            // returned.
            var m = Regex.Match(Html, @"<[a-z]+\b[^>]*\bid=""" + Regex.Escape(id) + @"""[^>]*>");
            return m.Success ? m.Value : null;
        }

        /// <summary>The rows of the HTML table with this id, each as its cells' text.</summary>
        public List<List<string>> Table(string id)
        {
            // Header and data cells are read alike, so the first row holds the headings. Inner
            // tags are stripped and text trimmed, and an absent table gives an empty list.
            var m = Regex.Match(Html, @"<table\b[^>]*id=""" + Regex.Escape(id) + @"""[^>]*>(.*?)</table>", RegexOptions.Singleline);
            return Regex.Matches(m.Groups[1].Value, @"<tr\b[^>]*>(.*?)</tr>", RegexOptions.Singleline)
                .Select(r => Regex.Matches(r.Groups[1].Value, @"<t[dh]\b[^>]*>(.*?)</t[dh]>", RegexOptions.Singleline)
                    .Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]+>", "")).Trim()).ToList()).ToList();
        }

        /// <summary>
        /// The cells of the downloaded workbook's first sheet, by reference ("A1"). Fails when the
        /// body holds anything after the workbook (its zip ends with the end-of-directory record).
        /// </summary>
        public Dictionary<string, string> Workbook()
        {
            // The end-of-central-directory record is at least 22 bytes and starts with PK 05 06,
            // so the scan runs backwards from the last place it can start.
            int end = Body.Length - 22;
            while (end >= 0 && !(Body[end] == 'P' && Body[end + 1] == 'K' && Body[end + 2] == 5 && Body[end + 3] == 6)) end--;
            // The record's comment length sits at offset 20. Record plus comment must end exactly
            // at the end of the body, so any page text written after the zip fails this check.
            Xunit.Assert.True(end >= 0 && end + 22 + BitConverter.ToUInt16(Body, end + 20) == Body.Length, "the download holds more than the workbook");
            using var zip = new ZipArchive(new MemoryStream(Body));
            var shared = new List<string>();
            var sst = zip.GetEntry("xl/sharedStrings.xml");
            if (sst != null)
                foreach (Match si in Regex.Matches(new StreamReader(sst.Open()).ReadToEnd(), @"<si>(.*?)</si>", RegexOptions.Singleline))
                    shared.Add(WebUtility.HtmlDecode(string.Concat(Regex.Matches(si.Groups[1].Value, @"<t[^>]*>(.*?)</t>", RegexOptions.Singleline).Select(t => t.Groups[1].Value))));
            // Only the first sheet is read.
            var sheet = new StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml").Open()).ReadToEnd();
            var cells = new Dictionary<string, string>();
            // Self-closing cells carry no value and are skipped, so an empty cell is simply absent
            // from the dictionary.
            foreach (Match c in Regex.Matches(sheet, @"<c r=""([A-Z]+[0-9]+)""([^>]*?)(?:/>|>(.*?)</c>)", RegexOptions.Singleline))
            {
                var v = Regex.Match(c.Groups[3].Value, @"<v>(.*?)</v>", RegexOptions.Singleline);
                var inline = Regex.Match(c.Groups[3].Value, @"<t[^>]*>(.*?)</t>", RegexOptions.Singleline);
                // The shared-string test comes first because such a cell's <v> holds an index into
                // shared, not the text.
                if (c.Groups[2].Value.Contains("t=\"s\"") && v.Success) cells[c.Groups[1].Value] = shared[int.Parse(v.Groups[1].Value)];
                else if (v.Success) cells[c.Groups[1].Value] = WebUtility.HtmlDecode(v.Groups[1].Value);
                else if (inline.Success) cells[c.Groups[1].Value] = WebUtility.HtmlDecode(inline.Groups[1].Value);
            }
            return cells;
        }

        public static int Exec(string sql, params (string, object)[] args)
        {
            using var con = new MySqlConnection(Db);
            con.Open();
            using var cmd = new MySqlCommand(sql, con);
            // A null argument is sent as DBNull. The return value is the count of affected rows.
            foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
            return cmd.ExecuteNonQuery();
        }

        public static List<Dictionary<string, object>> Rows(string sql, params (string, object)[] args)
        {
            using var con = new MySqlConnection(Db);
            con.Open();
            using var cmd = new MySqlCommand(sql, con);
            foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
            using var r = cmd.ExecuteReader();
            var rows = new List<Dictionary<string, object>>();
            while (r.Read())
            {
                var row = new Dictionary<string, object>();
                // Columns are keyed by name or alias, as Saved's "h", "p" and "a" show; NULL
                // becomes null, and a repeated name keeps the last column.
                for (int i = 0; i < r.FieldCount; i++) row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
                rows.Add(row);
            }
            return rows;
        }
    }
}
