// Stand-in for the Parse SDK (outside library): ParseQuery<T>, run against the stand-in server's
// kept rows. Each Where/Order call returns a new query, as in the SDK.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
    public class ParseQuery<T> where T : ParseObject
    {
        private enum Op { Equal, NotEqual, Less, LessOrEqual, Greater, GreaterOrEqual, In, NotIn, Exists, NotExists }

        private sealed class Constraint
        {
            public string Key;
            public Op Op;
            public object Value;
        }

        private readonly string className;
        private readonly List<Constraint> constraints = new List<Constraint>();
        private readonly List<KeyValuePair<string, bool>> order = new List<KeyValuePair<string, bool>>();
        private int? limit;
        private int skip;

        public ParseQuery(string className)
        {
            if (string.IsNullOrEmpty(className))
                throw new ArgumentException("Must specify a ParseObject class name when creating a ParseQuery.");
            this.className = className;
        }

        public ParseQuery() : this(DefaultClassName())
        {
        }

        private static string DefaultClassName()
        {
            if (typeof(T) == typeof(ParseUser)) return ParseUser.UserClassName;
            if (typeof(T) == typeof(ParseInstallation)) return ParseInstallation.InstallationClassName;
            return null;
        }

        private ParseQuery(ParseQuery<T> source)
        {
            className = source.className;
            constraints.AddRange(source.constraints);
            order.AddRange(source.order);
            limit = source.limit;
            skip = source.skip;
        }

        public string ClassName
        {
            get { return className; }
        }

        private ParseQuery<T> With(string key, Op op, object value)
        {
            var q = new ParseQuery<T>(this);
            q.constraints.Add(new Constraint { Key = key, Op = op, Value = value });
            return q;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value) { return With(key, Op.Equal, value); }
        public ParseQuery<T> WhereNotEqualTo(string key, object value) { return With(key, Op.NotEqual, value); }
        public ParseQuery<T> WhereLessThan(string key, object value) { return With(key, Op.Less, value); }
        public ParseQuery<T> WhereLessThanOrEqualTo(string key, object value) { return With(key, Op.LessOrEqual, value); }
        public ParseQuery<T> WhereGreaterThan(string key, object value) { return With(key, Op.Greater, value); }
        public ParseQuery<T> WhereGreaterThanOrEqualTo(string key, object value) { return With(key, Op.GreaterOrEqual, value); }
        public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values) { return With(key, Op.In, values.Cast<object>().ToList()); }
        public ParseQuery<T> WhereNotContainedIn<TIn>(string key, IEnumerable<TIn> values) { return With(key, Op.NotIn, values.Cast<object>().ToList()); }
        public ParseQuery<T> WhereExists(string key) { return With(key, Op.Exists, null); }
        public ParseQuery<T> WhereDoesNotExist(string key) { return With(key, Op.NotExists, null); }

        public ParseQuery<T> OrderBy(string key)
        {
            var q = new ParseQuery<T>(this);
            q.order.Clear();
            q.order.Add(new KeyValuePair<string, bool>(key, false));
            return q;
        }

        public ParseQuery<T> OrderByDescending(string key)
        {
            var q = new ParseQuery<T>(this);
            q.order.Clear();
            q.order.Add(new KeyValuePair<string, bool>(key, true));
            return q;
        }

        public ParseQuery<T> ThenBy(string key)
        {
            var q = new ParseQuery<T>(this);
            q.order.Add(new KeyValuePair<string, bool>(key, false));
            return q;
        }

        public ParseQuery<T> ThenByDescending(string key)
        {
            var q = new ParseQuery<T>(this);
            q.order.Add(new KeyValuePair<string, bool>(key, true));
            return q;
        }

        public ParseQuery<T> Limit(int count)
        {
            var q = new ParseQuery<T>(this);
            q.limit = count;
            return q;
        }

        public ParseQuery<T> Skip(int count)
        {
            var q = new ParseQuery<T>(this);
            q.skip = count;
            return q;
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            return ParseServer.Run(() => (IEnumerable<T>)Run(limit));
        }

        public Task<T> FirstAsync()
        {
            return ParseServer.Run(() =>
            {
                List<T> found = Run(1);
                if (found.Count == 0)
                    throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query.");
                return found[0];
            });
        }

        public Task<T> FirstOrDefaultAsync()
        {
            return ParseServer.Run(() =>
            {
                List<T> found = Run(1);
                return found.Count == 0 ? null : found[0];
            });
        }

        public Task<T> GetAsync(string objectId)
        {
            ParseQuery<T> q = WhereEqualTo("objectId", objectId);
            return ParseServer.Run(() =>
            {
                List<T> found = q.Run(1);
                if (found.Count == 0)
                    throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "Object not found.");
                return found[0];
            });
        }

        public Task<int> CountAsync()
        {
            return ParseServer.Run(() => Run(null).Count);
        }

        private List<T> Run(int? take)
        {
            var matches = new List<KeyValuePair<Dictionary<string, object>, JObject>>();
            lock (ParseServer.Lock)
            {
                ParseServer.EnsureLoaded();
                foreach (JObject row in ParseServer.Rows(className))
                {
                    var values = new Dictionary<string, object>();
                    foreach (var p in row.Properties())
                        if (!p.Name.StartsWith("_")) values[p.Name] = ParseCodec.Decode(p.Value);
                    if (constraints.All(c => Matches(c, values)))
                        matches.Add(new KeyValuePair<Dictionary<string, object>, JObject>(values, (JObject)row.DeepClone()));
                }
            }
            IEnumerable<KeyValuePair<Dictionary<string, object>, JObject>> ordered = matches;
            if (order.Count > 0)
                ordered = matches.OrderBy(m => m.Key, new RowComparer(order)).ToList();
            ordered = ordered.Skip(skip);
            if (take.HasValue) ordered = ordered.Take(take.Value);
            return ordered.Select(m => ParseObject.FromServer<T>(className, m.Value)).ToList();
        }

        private static object Lookup(Dictionary<string, object> values, string key, out bool exists)
        {
            object v = null;
            exists = true;
            object current = values;
            foreach (string part in key.Split('.'))
            {
                var dict = current as IDictionary<string, object>;
                if (dict == null || !dict.TryGetValue(part, out v))
                {
                    exists = false;
                    return null;
                }
                current = v;
            }
            return v;
        }

        private static bool Matches(Constraint c, Dictionary<string, object> values)
        {
            bool exists;
            object v = Lookup(values, c.Key, out exists);
            switch (c.Op)
            {
                case Op.Exists: return exists && v != null;
                case Op.NotExists: return !exists || v == null;
                case Op.Equal:
                    if (v is IList list && !(c.Value is IList))
                        return list.Cast<object>().Any(item => ParseCodec.ValueEquals(item, c.Value));
                    return ParseCodec.ValueEquals(v, c.Value);
                case Op.NotEqual:
                    return !ParseCodec.ValueEquals(v, c.Value);
                case Op.In:
                    return ((IList)c.Value).Cast<object>().Any(x => ParseCodec.ValueEquals(v, x));
                case Op.NotIn:
                    return !((IList)c.Value).Cast<object>().Any(x => ParseCodec.ValueEquals(v, x));
            }
            int? cmp = ParseCodec.Compare(v, c.Value);
            if (!cmp.HasValue) return false;
            switch (c.Op)
            {
                case Op.Less: return cmp.Value < 0;
                case Op.LessOrEqual: return cmp.Value <= 0;
                case Op.Greater: return cmp.Value > 0;
                case Op.GreaterOrEqual: return cmp.Value >= 0;
            }
            return false;
        }

        private sealed class RowComparer : IComparer<Dictionary<string, object>>
        {
            private readonly List<KeyValuePair<string, bool>> order;

            public RowComparer(List<KeyValuePair<string, bool>> order)
            {
                this.order = order;
            }

            public int Compare(Dictionary<string, object> a, Dictionary<string, object> b)
            {
                foreach (var o in order)
                {
                    bool ea, eb;
                    object va = Lookup(a, o.Key, out ea);
                    object vb = Lookup(b, o.Key, out eb);
                    int c;
                    if (va == null || vb == null) c = (va == null ? 0 : 1) - (vb == null ? 0 : 1);
                    else c = ParseCodec.Compare(va, vb) ?? 0;
                    if (c != 0) return o.Value ? -c : c;
                }
                return 0;
            }
        }
    }
}
