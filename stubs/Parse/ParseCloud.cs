// Stand-in for the Parse SDK and its server's Cloud Code (outside service): ParseCloud.
// The stand-in server answers the functions the game calls: `server_time` is its own clock.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
    public static class ParseCloud
    {
        private static readonly Dictionary<string, Func<IDictionary<string, object>, object>> functions =
            new Dictionary<string, Func<IDictionary<string, object>, object>>
            {
                { "server_time", parameters => DateTime.UtcNow },
            };

        public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
        {
            // Parameters travel as the SDK sends them (encoded now, on the caller's thread).
            var sent = parameters == null ? null : ParseCodec.Encode(parameters);
            return ParseServer.Run(() =>
            {
                Func<IDictionary<string, object>, object> function;
                if (name == null || !functions.TryGetValue(name, out function))
                    throw new ParseException(ParseException.ErrorCode.ScriptFailed, "Invalid function: \"" + name + "\"");
                var received = sent == null ? new Dictionary<string, object>() : (IDictionary<string, object>)ParseCodec.Decode(sent);
                object result = ParseCodec.Decode(ParseCodec.Encode(function(received)));
                return ParseCodec.ConvertTo<T>(result);
            });
        }
    }
}
