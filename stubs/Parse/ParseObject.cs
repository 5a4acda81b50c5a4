// Stand-in for the Parse SDK (outside library): ParseObject, a row of a class on the stand-in
// server. Values set locally are sent by SaveAsync; calls complete off the main thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
    public class ParseObject
    {
        internal readonly object mutex = new object();
        private readonly Dictionary<string, object> data = new Dictionary<string, object>();
        private readonly HashSet<string> dirtyKeys = new HashSet<string>();
        /// <summary>
        /// Nothing in this stub adds a key to this set except a failed save putting back keys it
        /// took from it, so it stays empty. The SDK's ParseObject has Remove(key) to delete a field
        /// on the next save.
        /// </summary>
        private readonly HashSet<string> removedKeys = new HashSet<string>();

        public ParseObject(string className)
        {
            if (string.IsNullOrEmpty(className))
                throw new ArgumentException("You must specify a Parse class name when creating a new ParseObject.");
            ClassName = className;
        }

        public string ClassName { get; private set; }
        public string ObjectId { get; set; }
        public DateTime? CreatedAt { get; internal set; }
        public DateTime? UpdatedAt { get; internal set; }

        public virtual object this[string key]
        {
            get
            {
                lock (mutex)
                {
                    object v;
                    if (!data.TryGetValue(key, out v))
                        throw new KeyNotFoundException("Key '" + key + "' not found.");
                    return v;
                }
            }
            set { Set(key, value); }
        }

        internal void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException("key");
            lock (mutex)
            {
                data[key] = value;
                dirtyKeys.Add(key);
                removedKeys.Remove(key);
            }
        }

        public bool ContainsKey(string key)
        {
            lock (mutex) return data.ContainsKey(key);
        }

        public T Get<T>(string key)
        {
            return ParseCodec.ConvertTo<T>(this[key]);
        }

        public bool TryGetValue<T>(string key, out T result)
        {
            lock (mutex)
            {
                object v;
                if (data.TryGetValue(key, out v))
                {
                    try
                    {
                        result = ParseCodec.ConvertTo<T>(v);
                        return true;
                    }
                    catch (InvalidCastException) { }
                }
            }
            result = default(T);
            return false;
        }

        public static ParseObject CreateWithoutData(string className, string objectId)
        {
            ParseObject o = CreateInstance(className);
            o.ObjectId = objectId;
            return o;
        }

        /// <summary>
        /// Only the user and installation classes map to subclasses here. The SDK also maps any
        /// class registered with RegisterSubclass, so a Pointer to such a class still comes back as
        /// a plain ParseObject in this stub.
        /// </summary>
        internal static ParseObject CreateInstance(string className)
        {
            if (className == ParseUser.UserClassName) return new ParseUser();
            if (className == ParseInstallation.InstallationClassName) return new ParseInstallation();
            return new ParseObject(className);
        }

        public Task SaveAsync()
        {
            Action save = PrepareSave();
            return ParseServer.Run(save);
        }

        /// <summary>Saves right away on the calling thread (used for pointers to unsaved objects).</summary>
        internal void SaveNow()
        {
            PrepareSave()();
        }

        /// <summary>Takes the changes now (as the SDK does when SaveAsync is called) and returns the work.</summary>
        internal Action PrepareSave()
        {
            Dictionary<string, object> changes;
            List<string> removed;
            lock (mutex)
            {
                changes = dirtyKeys.ToDictionary(k => k, k => CopyValue(data[k]));
                removed = removedKeys.ToList();
                dirtyKeys.Clear();
                removedKeys.Clear();
            }
            object extra = TakeExtraChanges();
            return () =>
            {
                try
                {
                    lock (ParseServer.Lock)
                    {
                        ParseServer.EnsureLoaded();
                        BeforeSave(changes, extra);
                        JObject table = ParseServer.Table(ClassName, true);
                        DateTime now = ParseCodec.ToUtc(DateTime.UtcNow);
                        now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerMillisecond));
                        JObject row = ObjectId != null ? table[ObjectId] as JObject : null;
                        if (row == null)
                        {
                            if (ObjectId != null)
                                throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "Object not found.");
                            ObjectId = ParseServer.NewObjectId();
                            while (table[ObjectId] != null) ObjectId = ParseServer.NewObjectId();
                            row = new JObject();
                            row["objectId"] = ObjectId;
                            row["createdAt"] = ParseCodec.EncodeDate(now);
                            table[ObjectId] = row;
                            CreatedAt = now;
                        }
                        foreach (var kv in changes)
                            row[kv.Key] = ParseCodec.Encode(kv.Value);
                        foreach (string key in removed)
                            row.Remove(key);
                        AfterSaveOnServer(row, extra);
                        row["updatedAt"] = ParseCodec.EncodeDate(now);
                        UpdatedAt = now;
                        ParseServer.Write();
                    }
                    AfterSave();
                }
                catch
                {
                    lock (mutex)
                    {
                        foreach (string key in changes.Keys)
                            if (!removedKeys.Contains(key)) dirtyKeys.Add(key);
                        foreach (string key in removed)
                            if (!dirtyKeys.Contains(key)) removedKeys.Add(key);
                    }
                    RestoreExtraChanges(extra);
                    throw;
                }
            };
        }

        private static object CopyValue(object v)
        {
            if (v is System.Collections.IDictionary || v is string || v == null) return v;
            if (v is System.Collections.IList l)
                return l.Cast<object>().ToList();
            return v;
        }

        // Hooks for ParseUser (password, unique username) and ParseInstallation.
        internal virtual object TakeExtraChanges() { return null; }
        internal virtual void RestoreExtraChanges(object extra) { }
        internal virtual void BeforeSave(Dictionary<string, object> changes, object extra) { }
        internal virtual void AfterSaveOnServer(JObject row, object extra) { }
        internal virtual void AfterSave() { }

        /// <summary>Replaces the local values with the server row, keeping unsaved local changes.</summary>
        internal void MergeFromServer(JObject row)
        {
            lock (mutex)
            {
                ObjectId = (string)row["objectId"];
                if (row["createdAt"] != null) CreatedAt = (DateTime)ParseCodec.Decode(row["createdAt"]);
                if (row["updatedAt"] != null) UpdatedAt = (DateTime)ParseCodec.Decode(row["updatedAt"]);
                foreach (string key in data.Keys.ToList())
                    if (!dirtyKeys.Contains(key)) data.Remove(key);
                foreach (var p in row.Properties())
                {
                    if (p.Name == "objectId" || p.Name == "createdAt" || p.Name == "updatedAt" || p.Name.StartsWith("_"))
                        continue;
                    if (dirtyKeys.Contains(p.Name) || removedKeys.Contains(p.Name)) continue;
                    data[p.Name] = ParseCodec.Decode(p.Value);
                }
            }
        }

        internal static T FromServer<T>(string className, JObject row) where T : ParseObject
        {
            ParseObject o = CreateInstance(className);
            o.MergeFromServer(row);
            return (T)o;
        }
    }
}
