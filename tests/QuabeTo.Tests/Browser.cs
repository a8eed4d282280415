/*
 * Plays the part of a browser for WebForms pages over HttpClient with one cookie container, so the
 * session cookie from sign-in is carried along. Get, Post and PostBack all end in Send. Send
 * follows redirects itself and records each one, then stores the final response in public fields
 * that tests read. Post scrapes the form fields from the current Html, so it only works after a
 * page has been loaded. PostBack reduces a script-raised event to a Post carrying __EVENTTARGET
 * and __EVENTARGUMENT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace QuabeTo.Tests
{
    // Drives the pages as a browser does: GET, post back the page's form with the clicked control, follow redirects,
    // keep the session cookie.
    public class Browser
    {
        /// <summary>
        /// Relative paths resolve against this base, so it must end with "/" or its last segment
        /// would be replaced.
        /// </summary>
        public static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("QUABETO_URL") ?? "http://127.0.0.1:8080/");

        readonly HttpClient http;
        public CookieContainer Cookies = new CookieContainer();
        public Uri Url;
        public string Html = "";
        public HttpStatusCode Status;
        public List<string> Redirects = new List<string>();
        public byte[] Body;
        public string ContentType;
        public string Disposition;

        public Browser(string userAgent = "Mozilla/5.0 (X11; Linux x86_64) Firefox/128.0")
        {
            // Automatic redirects are off so that Send sees each 3xx, records it and follows it.
            http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false });
            http.DefaultRequestHeaders.UserAgent.ParseAdd(userAgent);
        }

        public string Get(string path)
        {
            // Clearing on every navigation makes Redirects[0] the first hop of this request alone.
            Redirects.Clear();
            return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Root, path)));
        }

        string Send(HttpRequestMessage request)
        {
            var response = http.Send(request);
            Url = request.RequestUri;
            Status = response.StatusCode;
            // A 3xx with a Location header is followed with a GET, as a browser does after a post.
            // Location is resolved against the current Url, so relative targets work.
            if ((int)Status >= 300 && (int)Status < 400 && response.Headers.Location != null)
            {
                var next = new Uri(Url, response.Headers.Location);
                Redirects.Add(next.PathAndQuery);
                return Send(new HttpRequestMessage(HttpMethod.Get, next));
            }
            // Body is taken from the final response only. Html is always decoded as UTF-8, so
            // binary downloads such as the xlsx are usable through Body alone.
            Body = response.Content.ReadAsByteArrayAsync().Result;
            ContentType = response.Content.Headers.ContentType?.MediaType;
            // Disposition is "" when the header is absent, so Contains checks never meet null.
            Disposition = response.Content.Headers.TryGetValues("Content-Disposition", out var disposition) ? string.Join(";", disposition) : "";
            Html = System.Text.Encoding.UTF8.GetString(Body);
            return Html;
        }

        // The form fields a browser sends: inputs with their values, each select's chosen option, textareas.
        public Dictionary<string, string> FormFields()
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>"))
            {
                string type = Attr(m.Value, "type") ?? "text", name = Attr(m.Value, "name");
                // Buttons are skipped because only the clicked one may be sent; Post adds it.
                if (name == null || type == "submit" || type == "image" || type == "button") continue;
                // Unchecked checkboxes and radios are not sent. The check is a plain text search
                // for "checked".
                if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")) continue;
                fields[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(m.Groups[2].Value, @"<option\b[^>]*>").Select(o => o.Value).ToList();
                // With no selected option the first one counts, as in a browser.
                var chosen = options.FirstOrDefault(o => o.Contains("selected")) ?? options.FirstOrDefault();
                if (chosen != null) fields[Attr(m.Groups[1].Value, "name")] = Attr(chosen, "value");
            }
            foreach (Match m in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
                fields[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\n', '\r'));
            return fields;
        }

        // The full name of a control from its ID (ctl00$MainContent$txtUserName from txtUserName).
        public string Name(string id)
        {
            // Returns the first name attribute equal to the id or ending in "$" plus the id, and
            // throws when none matches.
            foreach (Match m in Regex.Matches(Html, @"name=""([^""]+)"""))
                if (m.Groups[1].Value == id || m.Groups[1].Value.EndsWith("$" + id)) return m.Groups[1].Value;
            throw new Exception("no control " + id + " on " + Url);
        }

        // Posts the form back; values are keyed by control ID; clicked is the button's ID (an image button sends .x/.y).
        public string Post(string clicked = null, params (string id, string value)[] values)
        {
            var fields = FormFields();
            // Ids starting with "__" are hidden WebForms fields and are used verbatim. Given
            // values override the scraped ones.
            foreach (var (id, value) in values) fields[id.StartsWith("__") ? id : Name(id)] = value;
            if (clicked != null)
            {
                string name = Name(clicked);
                // An image button, with type before or after name, posts click coordinates. Any
                // other button posts its name with its value.
                if (Regex.IsMatch(Html, @"type=""image""[^>]*name=""" + Regex.Escape(name) + @"""|name=""" + Regex.Escape(name) + @"""[^>]*type=""image"""))
                {
                    fields[name + ".x"] = "1";
                    fields[name + ".y"] = "1";
                }
                else fields[name] = Attr(Regex.Match(Html, @"<input\b[^>]*name=""" + Regex.Escape(name) + @"""[^>]*>").Value, "value") ?? "";
            }
            // The form action is resolved against the current Url, and Referrer carries the page
            // posted from.
            string action = Attr(Regex.Match(Html, @"<form\b[^>]*>").Value, "action");
            Redirects.Clear();
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = new FormUrlEncodedContent(fields) };
            request.Headers.Referrer = Url;
            return Send(request);
        }

        // A post back raised by script: AutoPostBack, LinkButton, grid commands, paging and sorting.
        public string PostBack(string target, string argument = "", params (string id, string value)[] values)
        {
            var all = values.ToList();
            // Matches a __doPostBack call whose first argument ends with target, quoted either raw
            // or as &#39;. A target already holding "$" is used as it is; otherwise the script
            // match is used, and Name is the fallback.
            var script = Regex.Match(Html, @"__doPostBack\((?:'|&#39;)((?:[\w$]*\$)?" + Regex.Escape(target) + @")(?:'|&#39;)");
            all.Add(("__EVENTTARGET", target.Contains("$") ? target : script.Success ? script.Groups[1].Value : Name(target)));
            all.Add(("__EVENTARGUMENT", argument));
            return Post(null, all.ToArray());
        }

        // The post back target of the link showing that text (e.g. a grid's Update link).
        public string LinkTarget(string text)
        {
            // Only links whose postback argument is empty and whose text is exactly the given text
            // are matched.
            var link = Regex.Match(Html, @"__doPostBack\(&#39;([^&]+)&#39;,&#39;&#39;\)""[^>]*>" + Regex.Escape(text) + "<");
            if (!link.Success) throw new Exception("no link " + text + " on " + Url);
            return link.Groups[1].Value;
        }

        public static Browser SignedIn(string user)
        {
            var browser = new Browser();
            // Every test user signs in with the password "pw".
            browser.SignIn(user, "pw");
            return browser;
        }

        public string SignIn(string user, string password)
        {
            // The login page is loaded first so that Post has its form fields to send back.
            Get("Login.aspx");
            return Post("btnSubmit", ("txtUserName", user), ("txtPassword", password));
        }

        static string Attr(string tag, string name)
        {
            // Reads only double-quoted values, HTML-decoded, and returns null when the attribute
            // is absent.
            var m = Regex.Match(tag, @"\b" + name + @"=""([^""]*)""");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }
}
