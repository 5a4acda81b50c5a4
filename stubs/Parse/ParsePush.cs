// Stand-in for the Parse SDK (outside library and its push service): ParsePush. Subscriptions are
// kept in the current installation's channels; a push sent to a channel this device subscribed to
// (or to everyone) raises ParsePushNotificationReceived.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
    public class ParsePushNotificationEventArgs : EventArgs
    {
        public ParsePushNotificationEventArgs(IDictionary<string, object> payload)
        {
            Payload = payload;
            StringPayload = ParseCodec.Encode(payload).ToString(Newtonsoft.Json.Formatting.None);
        }

        public IDictionary<string, object> Payload { get; private set; }
        public string StringPayload { get; private set; }
    }

    public static class ParsePush
    {
        public static event EventHandler<ParsePushNotificationEventArgs> ParsePushNotificationReceived;

        public static Task SubscribeAsync(string channel)
        {
            return SubscribeAsync(new[] { channel });
        }

        public static Task SubscribeAsync(IEnumerable<string> channels)
        {
            List<string> add = channels.ToList();
            return ParseServer.Run(() =>
            {
                ParseInstallation inst = ParseInstallation.CurrentInstallation;
                List<string> current = (inst.Channels ?? new List<string>()).ToList();
                foreach (string c in add)
                    if (!current.Contains(c)) current.Add(c);
                inst.Channels = current;
                inst.SaveNow();
            });
        }

        public static Task SendAlertAsync(string alert)
        {
            return SendDataAsync(new Dictionary<string, object> { { "alert", alert } });
        }

        public static Task SendDataAsync(IDictionary<string, object> data)
        {
            return SendDataAsync(data, null);
        }

        /// <summary>Channel null sends to every installation; otherwise to those subscribed to it.</summary>
        public static Task SendDataAsync(IDictionary<string, object> data, string channel)
        {
            var payload = new Dictionary<string, object>(data);
            return ParseServer.Run(() =>
            {
                ParseInstallation inst = ParseInstallation.CurrentInstallation;
                if (inst.ObjectId == null) return;
                IList<string> subscribed = inst.Channels;
                if (channel != null && (subscribed == null || !subscribed.Contains(channel))) return;
                EventHandler<ParsePushNotificationEventArgs> handler = ParsePushNotificationReceived;
                if (handler != null)
                    handler(null, new ParsePushNotificationEventArgs(payload));
            });
        }
    }
}
