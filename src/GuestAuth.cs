using System;
using System.Threading.Tasks;
using Parse;
using UnityEngine;

/// <summary>
/// Guest sign-in on Parse. The first start signs up a new user with generated credentials, kept in
/// PlayerPrefs, and the new player's data (SetUserData); later starts log in with them. Then the
/// player is loaded and the connected callback runs. Callbacks run on the main thread, through the
/// message queue.
/// </summary>
public class GuestAuth : Auth {

	static readonly string GUEST_USERNAME_PREF_KEY = "guest_username_pref_key";
	static readonly string GUEST_PASSWORD_PREF_KEY = "guest_password_pref_key";

	public GuestAuth(Action conClb, Action noConClb, Action errorCreatingUserClb) : base(conClb, noConClb, errorCreatingUserClb) {
	}

	public override void Authenticate()
	{
		// Hidden by LoadPlayer once the player is loaded.
		Toast.Instance.Show(Toast.Type.CONNECTING);

		string username = PlayerPrefs.GetString(GUEST_USERNAME_PREF_KEY, string.Empty);
		string password = PlayerPrefs.GetString(GUEST_PASSWORD_PREF_KEY, string.Empty);

		if (username == string.Empty || password == string.Empty) {
			createUser();
			return;
		}

		Debug.Log("Logging in guest");
		ParseUser.LogInAsync(username, password).ContinueWith((Task<ParseUser> t) => {
			if (t.IsFaulted || t.IsCanceled) {
				// Either the server is out of reach or it refused the saved guest. createUser asks
				// for the server time first, so out of reach ends as no connection, and a refused
				// guest is replaced by a new one.
				messageQueue.Enqueue(() => {
					Debug.Log("Guest log-in failed");
					createUser();
				});
				return;
			}
			Debug.Log("Guest logged in");
			LoadPlayer(playerLoaded);
		});
	}

	void createUser()
	{
		string username = "guest_" + Guid.NewGuid().ToString("N");
		string password = Guid.NewGuid().ToString("N");

		// The server time dates the new player's bonuses. Without a connection GetServerTime has
		// already called noConnectionCallback and answers DateTime.MinValue.
		GetServerTime((DateTime time) => {
			if (DateTime.Compare(time, DateTime.MinValue) == 0) {
				Toast.Instance.Show(Toast.Type.NO_CONNECTION);
				return;
			}

			ParseUser user = new ParseUser();
			user.Username = username;
			user.Password = password;
			SetUserData(user, time);

			Debug.Log("Creating guest");
			user.SignUpAsync().ContinueWith((Task t) => {
				if (t.IsFaulted || t.IsCanceled) {
					messageQueue.Enqueue(() => {
						Debug.Log("Error creating guest");
						Toast.Instance.Hide();
						if (errorCreatingUserCallback != null) {
							errorCreatingUserCallback();
						}
					});
					return;
				}

				messageQueue.Enqueue(() => {
					PlayerPrefs.SetString(GUEST_USERNAME_PREF_KEY, username);
					PlayerPrefs.SetString(GUEST_PASSWORD_PREF_KEY, password);
					PlayerPrefs.Save();
				});
				Debug.Log("Guest created");
				LoadPlayer(playerLoaded);
			});
		});
	}

	void playerLoaded(ParseUser user)
	{
		if (connectedCallback != null) {
			connectedCallback();
		}
	}
}
