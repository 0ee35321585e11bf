// Stand-in for the Facebook SDK for Unity (sign-in and sharing service, not rebuilt): signs in as the user
// in the settings FB_USER_ID, FB_FIRST_NAME, FB_LAST_NAME, FB_EMAIL, answers the Graph calls the app
// makes and shares links. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IShareResult : IResult { string PostId { get; } }

    internal sealed class Result : IGraphResult, ILoginResult, IShareResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; } = "";
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public Texture2D Texture { get; set; }
        public AccessToken AccessToken { get; set; }
        public string PostId { get; set; }
        public override string ToString() => RawResult;
    }

    public sealed class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; internal set; }
        public string UserId { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
        public DateTime ExpirationTime { get; internal set; }
    }

    public static class FB
    {
        static FB() => ConsoleDevice.WorldReset += () => { IsInitialized = false; AccessToken.CurrentAccessToken = null; };

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        static string Setting(string name, string fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : v;
        }
        static string UserId => Setting("FB_USER_ID", "1000000000000001");

        /// <summary>
        /// Only marks the SDK ready and calls onInitComplete before returning; onHideUnity and
        /// authResponse are ignored, whereas the SDK finishes initialising later.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Empty in this stub, whereas the SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp() { }

        /// <summary>
        /// Signs in at once with no login dialog and never cancels or fails, whereas the SDK asks
        /// the user to sign in.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            AccessToken.CurrentAccessToken = new AccessToken
            {
                TokenString = "stub-token-" + UserId,
                UserId = UserId,
                Permissions = new List<string>(permissions ?? new[] { "public_profile" }),
                ExpirationTime = DateTime.UtcNow.AddDays(60),
            };
            callback?.Invoke(new Result
            {
                AccessToken = AccessToken.CurrentAccessToken,
                RawResult = JsonSerializer.Serialize(new Dictionary<string, string> { ["user_id"] = UserId, ["access_token"] = AccessToken.CurrentAccessToken.TokenString }),
            });
        }

        // "/me?fields=..." answers the signed-in user's JSON; "/me/picture" a blank picture.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            // The method and form data are ignored, and any query other than /me or /me/picture
            // gets an error, whereas the SDK sends the request to the Graph API.
            var r = new Result();
            if (!IsLoggedIn) r.Error = "An active access token must be used to query information about the current user.";
            else if (query.StartsWith("/me/picture", StringComparison.Ordinal)) r.Texture = new Texture2D(50, 50);
            else if (query.StartsWith("/me", StringComparison.Ordinal))
            {
                var user = new Dictionary<string, string>
                {
                    ["id"] = UserId,
                    ["first_name"] = Setting("FB_FIRST_NAME", "Test"),
                    ["last_name"] = Setting("FB_LAST_NAME", "User"),
                    ["email"] = Setting("FB_EMAIL", "test.user@example.com"),
                };
                r.RawResult = JsonSerializer.Serialize(user, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
                foreach (var kv in user) r.ResultDictionary[kv.Key] = kv.Value;
            }
            else r.Error = "Unsupported query " + query;
            callback?.Invoke(r);
        }

        // Prints "facebook share TITLE URL" and answers with a post id.
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            // No share dialog is shown, and the description and photo are ignored.
            ConsoleDevice.Print("facebook share " + contentTitle + " " + contentURL);
            string postId = UserId + "_" + (Math.Abs(contentURL?.ToString().GetHashCode() ?? 0) % 1000000000);
            callback?.Invoke(new Result { PostId = postId, RawResult = "{\"id\":\"" + postId + "\"}" });
        }
    }
}
