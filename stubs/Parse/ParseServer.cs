// Stand-in for the Parse SDK's server (outside service): the stand-in server's data and the
// client's kept state (current user, installation id), held in one JSON file in
// UnityEngine.Application.persistentDataPath. Read lazily, written on each change.
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Parse
{
    internal static class ParseServer
    {
        internal const string FileName = "parse_server.json";
        internal static readonly object Lock = new object();

        /// <summary>A server call, off the main thread, on the engine's Work scheduler so the host can pace frames.</summary>
        internal static Task Run(Action call)
        {
            return Task.Factory.StartNew(call, CancellationToken.None, TaskCreationOptions.DenyChildAttach, UnityEngine.Engine.Work);
        }

        internal static Task<T> Run<T>(Func<T> call)
        {
            return Task.Factory.StartNew(call, CancellationToken.None, TaskCreationOptions.DenyChildAttach, UnityEngine.Engine.Work);
        }

        private static string loadedDir;
        private static JObject classes;   // className -> { objectId -> row }
        private static JObject client;    // client-kept state: currentUser, sessionToken, installationId, installationObjectId

        // Client-side instances, dropped when the data folder changes.
        internal static ParseUser CurrentUserInstance;
        internal static bool CurrentUserResolved;
        internal static ParseInstallation CurrentInstallationInstance;

        private static string FilePath(string dir)
        {
            return Path.Combine(dir, FileName);
        }

        /// <summary>Loads the file the first time, or again when persistentDataPath points elsewhere.</summary>
        internal static void EnsureLoaded()
        {
            lock (Lock)
            {
                string dir = UnityEngine.Application.persistentDataPath ?? "";
                if (classes != null && dir == loadedDir)
                    return;
                loadedDir = dir;
                classes = new JObject();
                client = new JObject();
                CurrentUserInstance = null;
                CurrentUserResolved = false;
                CurrentInstallationInstance = null;
                string path = FilePath(dir);
                if (File.Exists(path))
                {
                    using (var reader = new JsonTextReader(new StreamReader(path, Encoding.UTF8)))
                    {
                        reader.DateParseHandling = DateParseHandling.None;
                        reader.FloatParseHandling = FloatParseHandling.Double;
                        JObject root = JObject.Load(reader);
                        if (root["classes"] is JObject c) classes = c;
                        if (root["client"] is JObject cl) client = cl;
                    }
                }
            }
        }

        internal static void Write()
        {
            lock (Lock)
            {
                EnsureLoaded();
                if (!string.IsNullOrEmpty(loadedDir))
                    Directory.CreateDirectory(loadedDir);
                string path = FilePath(loadedDir);
                string tmp = path + ".tmp";
                using (var sw = new StreamWriter(tmp, false, new UTF8Encoding(false)))
                using (var writer = new JsonTextWriter(sw))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartObject();
                    writer.WritePropertyName("classes");
                    classes.WriteTo(writer);
                    writer.WritePropertyName("client");
                    client.WriteTo(writer);
                    writer.WriteEndObject();
                }
                File.Move(tmp, path, true);
            }
        }

        internal static JObject Table(string className, bool create)
        {
            EnsureLoaded();
            if (classes[className] is JObject t) return t;
            if (!create) return null;
            t = new JObject();
            classes[className] = t;
            return t;
        }

        internal static JObject Row(string className, string objectId)
        {
            JObject t = Table(className, false);
            if (t == null || objectId == null) return null;
            return t[objectId] as JObject;
        }

        internal static IEnumerable<JObject> Rows(string className)
        {
            JObject t = Table(className, false);
            var list = new List<JObject>();
            if (t == null) return list;
            foreach (var p in t.Properties())
                if (p.Value is JObject o) list.Add(o);
            return list;
        }

        internal static string NewObjectId()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            var sb = new StringBuilder();
            for (int i = 0; i < 10; i++)
                sb.Append(chars[RandomNumberGenerator.GetInt32(chars.Length)]);
            return sb.ToString();
        }

        internal static string GetClientValue(string key)
        {
            EnsureLoaded();
            return client[key] != null && client[key].Type == JTokenType.String ? (string)client[key] : null;
        }

        internal static void SetClientValue(string key, string value)
        {
            EnsureLoaded();
            if (value == null) client.Remove(key);
            else client[key] = value;
        }

        /// <summary>
        /// Here the password is hashed as salted SHA-256, and the salt is kept in its own column.
        /// Parse Server instead stores a bcrypt hash, which holds its own salt, in
        /// _hashed_password.
        /// </summary>
        internal static string HashPassword(string password, string salt)
        {
            using (var sha = SHA256.Create())
            {
                byte[] bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(salt + ":" + password));
                return Convert.ToBase64String(bytes);
            }
        }

        internal static string NewSalt()
        {
            byte[] b = new byte[16];
            RandomNumberGenerator.Fill(b);
            return Convert.ToBase64String(b);
        }
    }
}
