// Stand-in for the Parse SDK (outside library): ParseFacebookUtils, signing in a Parse user by a
// Facebook user id and token (the stand-in server finds or creates the linked user).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
    public static class ParseFacebookUtils
    {
        private const string Service = "facebook";

        private static JObject AuthData(string userId, string accessToken, DateTime tokenExpiration)
        {
            if (string.IsNullOrEmpty(userId))
                throw new ParseException(ParseException.ErrorCode.LinkedIdMissing, "Facebook user id missing.");
            return new JObject
            {
                ["id"] = userId,
                ["access_token"] = accessToken,
                ["expiration_date"] = ParseCodec.ToUtc(tokenExpiration).ToString(ParseCodec.DateFormat, CultureInfo.InvariantCulture)
            };
        }

        public static Task<ParseUser> LogInAsync(string userId, string accessToken, DateTime tokenExpiration)
        {
            return ParseServer.Run(() => ParseUser.LogInWithAuthData(Service, AuthData(userId, accessToken, tokenExpiration)));
        }

        public static Task LinkAsync(ParseUser user, string userId, string accessToken, DateTime tokenExpiration)
        {
            return ParseServer.Run(() =>
            {
                JObject auth = AuthData(userId, accessToken, tokenExpiration);
                lock (ParseServer.Lock)
                {
                    foreach (JObject row in ParseServer.Rows(ParseUser.UserClassName))
                        if (row["authData"] is JObject ad && ad[Service] is JObject sd && (string)sd["id"] == userId &&
                            (string)row["objectId"] != user.ObjectId)
                            throw new ParseException(ParseException.ErrorCode.AccountAlreadyLinked, "this auth is already used");
                    IDictionary<string, object> all;
                    if (!user.TryGetValue("authData", out all)) all = new Dictionary<string, object>();
                    all[Service] = ParseCodec.Decode(auth);
                    user["authData"] = all;
                    user.SaveNow();
                }
            });
        }

        public static bool IsLinked(ParseUser user)
        {
            IDictionary<string, object> all;
            return user != null && user.TryGetValue("authData", out all) && all.ContainsKey(Service) && all[Service] != null;
        }
    }
}
