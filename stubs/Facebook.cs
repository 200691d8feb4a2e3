// Stand-in for the Facebook SDK and its Graph server (a sign-in service and a server: not
// rebuilt). FB.Data says which user logs in and answers each API query as the scripts send it;
// runs of the start read it from the JSON file that FB_STANDIN_DATA names. Answers and closing
// dialogs arrive later, when the SDK's object next updates, as the SDK's own do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    public FBResult(string text, string error = null, Texture texture = null)
    {
        Text = text;
        Error = error;
        Texture = texture;
    }

    public string Text { get; private set; }
    public string Error { get; private set; }
    public Texture Texture { get; private set; }
}

/// <summary>
/// The Graph server's side: the user who logs in, the answer (JSON text) or the error for each
/// query, and what the game sent (POST form data, stories, requests).
/// </summary>
public class FacebookData
{
    public string user;
    public bool loggedIn;
    public Dictionary<string, string> answers = new Dictionary<string, string>();
    public Dictionary<string, string> errors = new Dictionary<string, string>();
    public List<Dictionary<string, string>> sent = new List<Dictionary<string, string>>();

    /// <summary>
    /// Reads { "user": id, "answers": { query: JSON value }, "errors": { query: text } }.
    /// </summary>
    public static FacebookData Load(string path)
    {
        FacebookData data = new FacebookData();
        using (JsonDocument file = JsonDocument.Parse(File.ReadAllText(path)))
        {
            JsonElement root = file.RootElement, part;
            if (root.TryGetProperty("user", out part))
                data.user = part.GetString();
            if (root.TryGetProperty("answers", out part))
                foreach (JsonProperty answer in part.EnumerateObject())
                    data.answers[answer.Name] = answer.Value.GetRawText();
            if (root.TryGetProperty("errors", out part))
                foreach (JsonProperty error in part.EnumerateObject())
                    data.errors[error.Name] = error.Value.GetString();
        }
        return data;
    }
}

public static class FB
{
    public static FacebookData Data;
    private static Action<bool> hideUnity;
    private static readonly Queue<Action> pending = new Queue<Action>();

    public static bool IsLoggedIn { get { return Data.loggedIn; } }
    public static string UserId { get { return Data.loggedIn ? Data.user : null; } }

    /// <summary>
    /// Delivers what is pending, once a frame.
    /// </summary>
    private class Frames : MonoBehaviour
    {
        void Update()
        {
            for (int count = pending.Count; count > 0; count--)
                pending.Dequeue()();
        }
    }

    public static void Init(Action onInit, Action<bool> onHideUnity)
    {
        if (Data == null)
        {
            string path = Environment.GetEnvironmentVariable("FB_STANDIN_DATA");
            Data = path == null ? new FacebookData() : FacebookData.Load(path);
        }
        hideUnity = onHideUnity;
        pending.Clear();
        new GameObject("Facebook").AddComponent<Frames>();
        onInit();
    }

    // A dialog covers the game as it opens and uncovers it as it closes, on the next frame.
    private static void Dialog(string what, Func<FBResult> close, FacebookDelegate callback)
    {
        Debug.Log("[FB] dialog: " + what);
        hideUnity(false);
        pending.Enqueue(delegate
        {
            FBResult result = close();
            hideUnity(true);
            callback(result);
        });
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        Dialog("login " + scope, delegate
        {
            Data.loggedIn = Data.user != null;
            return Data.loggedIn ? new FBResult("{\"user_id\":\"" + Data.user + "\"}") : new FBResult(null, "no user to log in");
        }, callback);
    }

    public static void Logout()
    {
        Data.loggedIn = false;
    }

    public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
    {
        Debug.Log("[FB] " + method + " " + query);
        if (formData != null)
            Data.sent.Add(new Dictionary<string, string>(formData) { { "query", query } });

        string text, error;
        FBResult result;
        if (Data.errors.TryGetValue(query, out error))
            result = new FBResult(null, error);
        else if (query.Contains("/picture"))
            result = new FBResult(null, null, new Texture { name = query });
        else if (Data.answers.TryGetValue(query, out text))
            result = new FBResult(text);
        else
            result = new FBResult(null, "no answer for " + query);
        pending.Enqueue(delegate { callback(result); });
    }

    // What a sent story or request returns; a dialog with nobody logged in is cancelled.
    private static FBResult Send(Dictionary<string, string> what, string answer)
    {
        if (!IsLoggedIn)
            return new FBResult("{\"cancelled\":true}", "not logged in");
        Data.sent.Add(what);
        return new FBResult(answer);
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
        string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
    {
        Dictionary<string, string> story = new Dictionary<string, string>
        {
            { "feed", toId }, { "link", link }, { "name", linkName }, { "caption", linkCaption },
            { "description", linkDescription }, { "picture", picture }
        };
        Dialog("feed " + linkName, delegate { return Send(story, "{\"post_id\":\"" + Data.user + "_" + Data.sent.Count + "\"}"); }, callback);
    }

    public static void AppRequest(string message, string[] data, string filters, string[] excludeIds, int? maxRecipients, string to, string title, FacebookDelegate callback)
    {
        Dictionary<string, string> request = new Dictionary<string, string>
        {
            { "request", message }, { "data", data == null ? null : string.Join(",", data) }, { "to", to }, { "title", title }
        };
        Dialog("request to " + to, delegate { return Send(request, "{\"request\":\"" + Data.sent.Count + "\",\"to\":[\"" + to + "\"]}"); }, callback);
    }
}

namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        POST
    }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Gives Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null.
        /// </summary>
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            using (JsonDocument document = JsonDocument.Parse(json))
                return Value(document.RootElement);
        }

        private static object Value(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> members = new Dictionary<string, object>();
                    foreach (JsonProperty member in element.EnumerateObject())
                        members[member.Name] = Value(member.Value);
                    return members;
                case JsonValueKind.Array:
                    List<object> items = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                        items.Add(Value(item));
                    return items;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long whole;
                    return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return element.GetBoolean();
                default:
                    return null;
            }
        }
    }
}
