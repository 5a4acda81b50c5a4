using System;
using UnityEngine;
using Facebook.Unity;
using Parse;

/// <summary>
/// Social sign-in; Authenticate does nothing yet, so none of the callbacks are ever invoked.
/// </summary>
public class FBAuth : Auth {

	private System.Action conClb;
	private System.Action noConClb;
	private System.Action errorCreatingUserClb;

	public FBAuth(Action conClb, Action noConClb, Action errorCreatingUserClb) : base(conClb, noConClb, errorCreatingUserClb){
	}

	public override void Authenticate()
	{
	}

	private void loggedIn()
	{
	}
}
