/*
 * Runs the Facebook sign-in as a chain of nested callbacks. Authenticate initialises the SDK if
 * needed, logIn asks for the public profile, and the resulting access token signs into Parse.
 * Outcomes of the Parse tasks that touch the UI are queued on messageQueue instead of running
 * inside the task continuation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Facebook.Unity;
using Parse;

/// <summary>
/// Social sign-in: Facebook log-in, then the Parse user linked to it (a new one gets the new
/// player's data), then the player is loaded and the connected callback runs.
/// </summary>
public class FBAuth : Auth {

	private System.Action conClb;
	private System.Action noConClb;
	private System.Action errorCreatingUserClb;

	public FBAuth(Action conClb, Action noConClb, Action errorCreatingUserClb) : base(conClb, noConClb, errorCreatingUserClb){
	}

	public override void Authenticate()
	{
		Toast.Instance.Show(Toast.Type.CONNECTING);
		if (FB.IsInitialized)
			logIn();
		else
			FB.Init(logIn);
	}

	private void logIn()
	{
		FB.LogInWithReadPermissions(new List<string>() { "public_profile" }, (ILoginResult result) => {
			// A cancelled, failed or token-less login stops here and reports no connection.
			if (result == null || result.Cancelled || !string.IsNullOrEmpty(result.Error) || AccessToken.CurrentAccessToken == null) {
				Toast.Instance.Show(Toast.Type.NO_CONNECTION);
				noConnectionCallback();
				return;
			}
			AccessToken token = AccessToken.CurrentAccessToken;
			ParseFacebookUtils.LogInAsync(token.UserId, token.TokenString, token.ExpirationTime).ContinueWith((Task<ParseUser> t) => {
				if (t.IsFaulted || t.IsCanceled) {
					messageQueue.Enqueue(() => {
						Toast.Instance.Show(Toast.Type.NO_CONNECTION);
						noConnectionCallback();
					});
					return;
				}
				ParseUser user = t.Result;
				// A stored level marks an existing player, who is loaded as is. Otherwise the user
				// is new, so its data is set from the server time and saved before loading.
				if (user.ContainsKey("level")) {
					LoadPlayer((ParseUser u) => loggedIn());
					return;
				}
				GetServerTime((DateTime time) => {
					SetUserData(user, time);
					user.SaveAsync().ContinueWith((Task t2) => {
						if (t2.IsFaulted || t2.IsCanceled) {
							// A save failure reports a user-creation error rather than a lost
							// connection.
							messageQueue.Enqueue(() => errorCreatingUserCallback());
							return;
						}
						LoadPlayer((ParseUser u) => loggedIn());
					});
				});
			});
		});
	}

	private void loggedIn()
	{
		connectedCallback();
	}
}
