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
    }
}
