/*
 * Fronts the game's online services. Connect picks a guest or Facebook Auth from Mode, starts its
 * authentication and subscribes to push notifications. The commit, feedback, player-loading and
 * server-time calls all forward to that Auth, so they need Connect to have run first, because auth
 * stays null until then. Once an Auth exists, Update calls its Process every frame. A separate
 * static check tests whether the internet is reachable by fetching a page.
 */
using UnityEngine;
using Parse;
using System;
using System.Net;
using System.IO;

public class ConnectionManager : MonoBehaviour {
	public static ConnectionManager Instance {
		get {
			// The instance is looked up lazily by GameObject name. If no object has that name,
			// Find yields null, so the resulting exception is printed and null is returned.
			// Because instance stays null, the lookup is retried on the next access.
			if(instance == null) {
				try {
					instance = GameObject.Find("ConnectionManager").GetComponent<ConnectionManager>();
				} catch(System.NullReferenceException e) {
					print(e);
					return null;
				}
			}
			return instance;
		}
	}
	private static ConnectionManager instance = null;

	public enum Modes {Guest, Facebook};

	private static System.Action connectedCallback, fourCallback, twelveCallback, twentyFourCallback;
	private static int finished = 0;
	private Auth auth;

	public Modes Mode;


	public static bool CheckInternetConnection() {
		string html = getHtmlFromUri("http://google.com");
		// The connection counts as up only when the first 80 characters of a 2xx response contain
		// the marker string. An empty result covers both failed requests and non-2xx statuses.
		if (html == string.Empty || !html.Contains("schema.org/WebPage"))  {
			return false;
		} else {
			return true;
		}
	}

	public void sendFeedback(string text) {
		auth.SendFeedback(text);
	}

	public void CommitBonus1(Action clb) {
		auth.CommitBonus1(clb);
	}

	public void CommitPlayer(bool immediately) {
		auth.CommitPlayer(immediately);
	}

	public void CommitBonus2(Action clb) {
		auth.CommitBonus2(clb);
	}

	public void CommitBonus3(Action clb) {
		auth.CommitBonus3(clb);
	}


	public void Connect(Action conClb, Action noConClb, Action errorCreatingUserClb)
	{
		
		if (Mode == Modes.Guest) {
			auth = new GuestAuth(conClb, noConClb, errorCreatingUserClb);
		} else if (Mode == Modes.Facebook) {
			auth = new FBAuth(conClb, noConClb, errorCreatingUserClb);
		} else {
			Toast.Instance.Show(Toast.Type.NO_CONNECTION);
			return;
		}

		auth.Authenticate();
		// The subscription outcome is only logged, so a failed subscription does not affect the
		// authentication started above.
		ParsePush.SubscribeAsync("")
			.ContinueWith(t => {
				if (t.IsFaulted || t.IsCanceled)
					Debug.Log("Subscribing to global Push failed");
				else
					Debug.Log("Subscribed to global Push");
			});
	}


	public void loadParsePlayer(Action<ParseUser> playerLoadedClb)
	{
		auth.loadPlayer(playerLoadedClb);
	}


	public void getServerTime(Action<DateTime> clb)
	{
		auth.getServerTime(clb);
	}

	private static string getHtmlFromUri(string resource)
	{
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
		try {
			using(HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
			{
				// Only statuses 200 to 298 count as success; any other status leaves html empty.
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					using(StreamReader reader = new StreamReader(resp.GetResponseStream()))
					{
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document
						char[] buffer = new char[80];
						// ReadBlock fills the array however the response is split.
						reader.ReadBlock(buffer, 0, buffer.Length);
						// All 80 slots are appended even when the body is shorter, so unfilled
						// slots add '\0' characters to the string.
						foreach(char ch in buffer)
						{
							html +=ch;
						}
					}
				}
			}
		} catch {
			// Any exception, such as no network or an error status thrown by GetResponse, is
			// reported as offline.
			return string.Empty;
		}
		return html;    
	}

	// Update is called once per frame
	void Update () {
		if (auth != null)
			auth.Process ();
	}
}
