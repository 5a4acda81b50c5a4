// Stand-in for the Parse SDK (outside library): how values travel to and from the stand-in
// server (the values the game stores: strings, numbers, bools, dates, pointers, lists of strings and
// dictionaries) and how Get<T> converts them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Parse
{
    internal static class ParseCodec
    {
        internal const string DateFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";

        internal static DateTime ToUtc(DateTime d)
        {
            if (d.Kind == DateTimeKind.Local) return d.ToUniversalTime();
            if (d.Kind == DateTimeKind.Unspecified) return DateTime.SpecifyKind(d, DateTimeKind.Utc);
            return d;
        }

        internal static JObject EncodeDate(DateTime d)
        {
            return new JObject
            {
                ["__type"] = "Date",
                ["iso"] = ToUtc(d).ToString(DateFormat, CultureInfo.InvariantCulture)
            };
        }

        /// <summary>Encodes a value for the server. Unsaved ParseObjects are saved first.</summary>
        internal static JToken Encode(object value)
        {
            switch (value)
            {
                case null: return JValue.CreateNull();
                case string s: return new JValue(s);
                case bool b: return new JValue(b);
                case DateTime d: return EncodeDate(d);
                case ParseObject po:
                    if (po.ObjectId == null) po.SaveNow();
                    return new JObject { ["__type"] = "Pointer", ["className"] = po.ClassName, ["objectId"] = po.ObjectId };
                case float f: return new JValue((double)f);
                case double db: return new JValue(db);
                case int or long: return new JValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                case IDictionary dict:
                    {
                        var o = new JObject();
                        foreach (DictionaryEntry entry in dict)
                            o[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = Encode(entry.Value);
                        return o;
                    }
                case IEnumerable list:
                    {
                        var a = new JArray();
                        foreach (object item in list) a.Add(Encode(item));
                        return a;
                    }
            }
            throw new ArgumentException("Invalid type for value: " + value.GetType());
        }

        internal static object Decode(JToken token)
        {
            if (token == null) return null;
            switch (token.Type)
            {
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                case JTokenType.String: return (string)token;
                case JTokenType.Boolean: return (bool)token;
                case JTokenType.Integer: return (long)token;
                case JTokenType.Float: return (double)token;
                case JTokenType.Date: return ToUtc((DateTime)token);
                case JTokenType.Array:
                    return ((JArray)token).Select(Decode).ToList();
                case JTokenType.Object:
                    {
                        var o = (JObject)token;
                        string type = o["__type"] != null ? (string)o["__type"] : null;
                        // Only Date and Pointer objects are decoded here; the SDK's decoder also
                        // turns Bytes, GeoPoint, File, Relation and full Object values into their
                        // types, which this stub leaves as plain dictionaries.
                        if (type == "Date")
                            return DateTime.ParseExact((string)o["iso"], DateFormat, CultureInfo.InvariantCulture,
                                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                        if (type == "Pointer")
                            return ParseObject.CreateWithoutData((string)o["className"], (string)o["objectId"]);
                        var dict = new Dictionary<string, object>();
                        foreach (var p in o.Properties()) dict[p.Name] = Decode(p.Value);
                        return dict;
                    }
            }
            return token.ToString();
        }

        internal static T ConvertTo<T>(object value)
        {
            return (T)ConvertTo(value, typeof(T));
        }

        internal static object ConvertTo(object value, Type target)
        {
            if (value == null)
            {
                if (!target.IsValueType) return null;
                throw new InvalidCastException("Cannot convert null to " + target);
            }
            if (target.IsInstanceOfType(value)) return value;
            if (target.IsPrimitive && value is IConvertible && !(value is string) && !(value is DateTime))
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            // Only list targets are converted element by element here; the SDK's conversion can
            // also give a dictionary as IDictionary<string, T>.
            if (target.IsGenericType && value is IList srcList)
            {
                Type def = target.GetGenericTypeDefinition();
                if (def == typeof(IList<>) || def == typeof(List<>))
                {
                    Type elem = target.GetGenericArguments()[0];
                    var result = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                    foreach (object item in srcList) result.Add(ConvertTo(item, elem));
                    return result;
                }
            }
            throw new InvalidCastException("Cannot convert " + value.GetType() + " to " + target);
        }
    }
}
