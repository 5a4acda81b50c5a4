// Stand-in for the Parse SDK (outside library and its push service): ParsePush. Subscriptions are
// kept in the current installation's channels; an alert sent to everyone raises
// ParsePushNotificationReceived on this device once it has its installation.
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
        }

        public IDictionary<string, object> Payload { get; private set; }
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
            var payload = new Dictionary<string, object> { { "alert", alert } };
            return ParseServer.Run(() =>
            {
                // Only this device receives the alert, whatever channels it holds, and only once
                // its installation has been saved. In the SDK, the alert goes to the server, which
                // delivers it to the devices it targets.
                if (ParseInstallation.CurrentInstallation.ObjectId == null) return;
                EventHandler<ParsePushNotificationEventArgs> handler = ParsePushNotificationReceived;
                if (handler != null)
                    handler(null, new ParsePushNotificationEventArgs(payload));
            });
        }
    }
}
