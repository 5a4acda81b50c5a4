// Stand-in for the Parse SDK (outside library): ParseInstallation, this device's row on the
// stand-in server. Its installation id and row id are kept with the client state.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Parse
{
    public class ParseInstallation : ParseObject
    {
        internal const string InstallationClassName = "_Installation";

        public ParseInstallation() : base(InstallationClassName)
        {
        }

        public static ParseInstallation CurrentInstallation
        {
            get
            {
                lock (ParseServer.Lock)
                {
                    ParseServer.EnsureLoaded();
                    if (ParseServer.CurrentInstallationInstance != null)
                        return ParseServer.CurrentInstallationInstance;
                    string installationId = ParseServer.GetClientValue("installationId");
                    if (installationId == null)
                    {
                        installationId = Guid.NewGuid().ToString();
                        ParseServer.SetClientValue("installationId", installationId);
                        ParseServer.Write();
                    }
                    ParseInstallation inst;
                    JObject row = ParseServer.Row(InstallationClassName, ParseServer.GetClientValue("installationObjectId"));
                    if (row != null)
                        inst = FromServer<ParseInstallation>(InstallationClassName, row);
                    else
                    {
                        // Only installationId is set on a new installation here; the SDK also
                        // fills device fields such as deviceType and timeZone when it saves the
                        // installation.
                        inst = new ParseInstallation();
                        inst["installationId"] = installationId;
                    }
                    ParseServer.CurrentInstallationInstance = inst;
                    return inst;
                }
            }
        }

        public IList<string> Channels
        {
            get
            {
                IList<string> channels;
                return TryGetValue("channels", out channels) ? channels : null;
            }
            set { this["channels"] = value; }
        }

        internal override void AfterSave()
        {
            lock (ParseServer.Lock)
            {
                if (ReferenceEquals(ParseServer.CurrentInstallationInstance, this) &&
                    ParseServer.GetClientValue("installationObjectId") != ObjectId)
                {
                    ParseServer.SetClientValue("installationObjectId", ObjectId);
                    ParseServer.Write();
                }
            }
        }
    }
}
