// Stand-in for the Parse SDK (outside library): ParseUser. Sign-up keeps usernames unique, log-in
// checks the password against the stand-in server, and the signed-in user is kept on disk like the SDK does.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
    public class ParseUser : ParseObject
    {
        internal const string UserClassName = "_User";
        private const string HashKey = "_hashed_password";
        private const string SaltKey = "_password_salt";

        private string password;
        private bool passwordDirty;

        public ParseUser() : base(UserClassName)
        {
        }

        public string Username
        {
            get { string v; return TryGetValue("username", out v) ? v : null; }
            set { this["username"] = value; }
        }

        /// <summary>Write-only on the real SDK too: the password is never read back from the server.</summary>
        public string Password
        {
            set
            {
                lock (mutex)
                {
                    password = value;
                    passwordDirty = true;
                }
            }
        }

        public string SessionToken { get; internal set; }

        public static ParseUser CurrentUser
        {
            get
            {
                lock (ParseServer.Lock)
                {
                    ParseServer.EnsureLoaded();
                    if (!ParseServer.CurrentUserResolved)
                    {
                        ParseServer.CurrentUserResolved = true;
                        string id = ParseServer.GetClientValue("currentUser");
                        JObject row = ParseServer.Row(UserClassName, id);
                        if (row != null)
                        {
                            ParseUser user = FromServer<ParseUser>(UserClassName, row);
                            user.SessionToken = ParseServer.GetClientValue("sessionToken");
                            ParseServer.CurrentUserInstance = user;
                        }
                    }
                    return ParseServer.CurrentUserInstance;
                }
            }
        }

        private static void SetCurrentUser(ParseUser user)
        {
            lock (ParseServer.Lock)
            {
                ParseServer.EnsureLoaded();
                ParseServer.CurrentUserResolved = true;
                ParseServer.CurrentUserInstance = user;
                ParseServer.SetClientValue("currentUser", user != null ? user.ObjectId : null);
                ParseServer.SetClientValue("sessionToken", user != null ? user.SessionToken : null);
                ParseServer.Write();
            }
        }

        private static string NewSessionToken()
        {
            // No _Session row is written for the token here; Parse Server keeps each session token
            // in its _Session class.
            return "r:" + Guid.NewGuid().ToString("N");
        }

        public Task SignUpAsync()
        {
            if (ObjectId != null)
                throw new InvalidOperationException("Cannot sign up a user that has already signed up.");
            string name = Username;
            string pass;
            lock (mutex) pass = password;
            if (string.IsNullOrEmpty(name))
                return ParseServer.Run(() => { throw new ParseException(ParseException.ErrorCode.UsernameMissing, "Cannot sign up user with an empty name."); });
            if (string.IsNullOrEmpty(pass))
                return ParseServer.Run(() => { throw new ParseException(ParseException.ErrorCode.PasswordMissing, "Cannot sign up user with an empty password."); });
            Action save = PrepareSave();
            return ParseServer.Run(() =>
            {
                lock (ParseServer.Lock)
                {
                    save();
                    SessionToken = NewSessionToken();
                    SetCurrentUser(this);
                }
            });
        }

        public static Task<ParseUser> LogInAsync(string username, string password)
        {
            return ParseServer.Run(() =>
            {
                lock (ParseServer.Lock)
                {
                    ParseServer.EnsureLoaded();
                    foreach (JObject row in ParseServer.Rows(UserClassName))
                    {
                        if ((string)row["username"] != username) continue;
                        string salt = (string)row[SaltKey];
                        string hash = (string)row[HashKey];
                        if (salt == null || hash == null || password == null ||
                            ParseServer.HashPassword(password, salt) != hash)
                            break;
                        ParseUser user = FromServer<ParseUser>(UserClassName, row);
                        user.SessionToken = NewSessionToken();
                        SetCurrentUser(user);
                        return user;
                    }
                    throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "invalid login parameters");
                }
            });
        }

        /// <summary>Signs in the user whose authData holds this service and id, creating one if none.</summary>
        internal static ParseUser LogInWithAuthData(string service, JObject authData)
        {
            lock (ParseServer.Lock)
            {
                ParseServer.EnsureLoaded();
                // The access token and its expiration are only stored here, never checked. Parse
                // Server checks a Facebook token with Facebook before it links or logs in the
                // user.
                string id = (string)authData["id"];
                foreach (JObject row in ParseServer.Rows(UserClassName))
                {
                    if (row["authData"] is JObject ad && ad[service] is JObject sd && (string)sd["id"] == id)
                    {
                        ad[service] = authData.DeepClone();
                        ParseServer.Write();
                        ParseUser found = FromServer<ParseUser>(UserClassName, row);
                        found.SessionToken = NewSessionToken();
                        SetCurrentUser(found);
                        return found;
                    }
                }
                var user = new ParseUser();
                string name = ParseServer.NewObjectId() + ParseServer.NewObjectId();
                while (UsernameTakenOnServer(name, null)) name = ParseServer.NewObjectId() + ParseServer.NewObjectId();
                user.Username = name;
                user.Set("authData", new Dictionary<string, object> { { service, ParseCodec.Decode(authData) } });
                user.SaveNow();
                user.SessionToken = NewSessionToken();
                SetCurrentUser(user);
                return user;
            }
        }

        private static bool UsernameTakenOnServer(string name, string exceptId)
        {
            foreach (JObject row in ParseServer.Rows(UserClassName))
                if ((string)row["username"] == name && (string)row["objectId"] != exceptId) return true;
            return false;
        }

        internal override object TakeExtraChanges()
        {
            lock (mutex)
            {
                if (!passwordDirty) return null;
                passwordDirty = false;
                return password;
            }
        }

        internal override void RestoreExtraChanges(object extra)
        {
            if (extra == null) return;
            lock (mutex)
            {
                if (!passwordDirty)
                {
                    password = (string)extra;
                    passwordDirty = true;
                }
            }
        }

        internal override void BeforeSave(Dictionary<string, object> changes, object extra)
        {
            if (ObjectId == null && extra == null && !changes.ContainsKey("authData"))
                throw new InvalidOperationException("You must call SignUpAsync before calling SaveAsync.");
            object name;
            if (changes.TryGetValue("username", out name))
            {
                if (string.IsNullOrEmpty(name as string))
                    throw new ParseException(ParseException.ErrorCode.UsernameMissing, "bad or missing username");
                if (UsernameTakenOnServer((string)name, ObjectId))
                    throw new ParseException(ParseException.ErrorCode.UsernameTaken, "Account already exists for this username.");
            }
            object email;
            // Any non-empty string is taken as an email here. Parse Server also rejects a badly
            // formed address with error 125, InvalidEmailAddress, a code this enum lacks.
            if (changes.TryGetValue("email", out email) && email is string e && e.Length > 0)
            {
                foreach (JObject row in ParseServer.Rows(UserClassName))
                    if ((string)row["email"] == e && (string)row["objectId"] != ObjectId)
                        throw new ParseException(ParseException.ErrorCode.EmailTaken, "Account already exists for this email address.");
            }
        }

        internal override void AfterSaveOnServer(JObject row, object extra)
        {
            if (extra is string pass)
            {
                string salt = ParseServer.NewSalt();
                row[SaltKey] = salt;
                row[HashKey] = ParseServer.HashPassword(pass, salt);
            }
        }

        internal override void AfterSave()
        {
            lock (mutex)
            {
                if (!passwordDirty) password = null;
            }
            // Keep the kept current user in step when it is this user.
        }
    }
}
