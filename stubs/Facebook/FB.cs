// Stand-in for the Facebook SDK for Unity (outside sign-in service): FB, AccessToken, results.
// It signs in one local user: a user id and token generated once and kept in a file in
// UnityEngine.Application.persistentDataPath, as the SDK keeps its token between runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public class AccessToken
    {
        public AccessToken(string tokenString, string userId, DateTime expirationTime)
        {
            TokenString = tokenString;
            UserId = userId;
            ExpirationTime = expirationTime;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public DateTime ExpirationTime { get; private set; }
        public string UserId { get; private set; }
    }

    internal sealed class LoginResult : ILoginResult
    {
        public AccessToken AccessToken { get; internal set; }
        public string Error { get; internal set; }
        public bool Cancelled { get; internal set; }
    }

    public static class FB
    {
        private const string FileName = "facebook_local_user.json";
        private static readonly TimeSpan TokenLife = TimeSpan.FromDays(60);

        public static bool IsInitialized { get; private set; }

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        private static JObject ReadKept()
        {
            return File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
        }

        private static void WriteKept(JObject kept)
        {
            File.WriteAllText(FilePath, kept.ToString());
        }

        private static AccessToken TokenFrom(JObject kept)
        {
            if (kept["token"] == null) return null;
            DateTime exp = DateTime.Parse((string)kept["expiration"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            return new AccessToken((string)kept["token"], (string)kept["userId"], exp);
        }

        /// <summary>
        /// onHideUnity and authResponse are ignored and no app id is read, whereas the Facebook SDK
        /// initializes with the app's configured id and calls onHideUnity when its dialogs hide or
        /// show Unity.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            // A token kept from an earlier sign-in is picked up, as the SDK does.
            AccessToken kept = TokenFrom(ReadKept());
            AccessToken.CurrentAccessToken = kept != null && kept.ExpirationTime > DateTime.UtcNow ? kept : null;
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        /// <summary>
        /// No login dialog is shown and permissions are ignored: the callback runs at once with a
        /// new token, never Cancelled and with no Error, whereas the SDK asks the user and can
        /// answer either.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            RequireInit();
            JObject kept = ReadKept();
            if (kept["userId"] == null)
            {
                // The one local user: a numeric id like the service's, made once and kept.
                kept["userId"] = RandomNumberGenerator.GetInt32(100000000, int.MaxValue).ToString(CultureInfo.InvariantCulture)
                                 + RandomNumberGenerator.GetInt32(1000000, 9999999).ToString(CultureInfo.InvariantCulture);
            }
            kept["token"] = Convert.ToBase64String(RandomNumberGenerator.GetBytes(48)).Replace("+", "").Replace("/", "").Replace("=", "");
            kept["expiration"] = DateTime.UtcNow.Add(TokenLife).ToString("o", CultureInfo.InvariantCulture);
            WriteKept(kept);

            AccessToken token = TokenFrom(kept);
            AccessToken.CurrentAccessToken = token;
            if (callback != null) callback(new LoginResult { AccessToken = token });
        }

        private static void RequireInit()
        {
            if (!IsInitialized)
                throw new InvalidOperationException("Facebook object is not yet loaded.  Did you call FB.Init()?");
        }
    }
}
