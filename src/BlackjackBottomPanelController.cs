/*
 * Turns clicks on four blackjack buttons into C# events. Setup gives each button a handler that
 * plays the click sound and raises its event, then Reset disables all four and shows "deal". The
 * deal button raises DealClick or HitClick, depending on the flag ToggleHitDeal sets. CleanUp
 * removes both the handlers and the subscribers, so it belongs between two Setup calls; otherwise
 * each button gets a second handler.
 */
using UnityEngine;
using System;

public class BlackjackBottomPanelController : MonoBehaviour {
	public UIButton dealButton;					
	public UIButton standButton;				
	public UIButton doubleButton;				
	public UIButton splitButton;				

	private bool isHit;							//czy to hit							
	
	public void Setup(){
		dealButton.onClick.Add (new EventDelegate (() => {
			if(SoundManager.Instance != null)
				SoundManager.Instance.PlayClickSound();

			// Each click raises at most one of DealClick and HitClick, chosen by isHit; if the
			// chosen event has no subscriber, nothing is raised.
			if(!isHit && DealClick != null){
				DealClick(this, EventArgs.Empty);
			}
			else if(isHit && HitClick != null){
				HitClick(this, EventArgs.Empty);
			}
		}));
		standButton.onClick.Add (new EventDelegate (() => {
			if(SoundManager.Instance != null)
				SoundManager.Instance.PlayClickSound();

			if(StandClick != null){
				StandClick(this, EventArgs.Empty);
			}
		}));
		doubleButton.onClick.Add (new EventDelegate (() => {
			if(SoundManager.Instance != null)
				SoundManager.Instance.PlayClickSound();

			if(DoubleClick != null){
				DoubleClick(this, EventArgs.Empty);
			}
		}));
		splitButton.onClick.Add (new EventDelegate (() => {
			if(SoundManager.Instance != null)
				SoundManager.Instance.PlayClickSound();

			if(SplitClick != null){
				SplitClick(this, EventArgs.Empty);
			}
		}));
		Reset ();
	}

	public void CleanUp(){
		this.dealButton.onClick.Clear();
		this.standButton.onClick.Clear();
		this.doubleButton.onClick.Clear();
		this.splitButton.onClick.Clear();
		this.DealClick = null;
		this.HitClick = null;
		this.StandClick = null;
		this.DoubleClick = null;
		this.SplitClick = null;
	}

	public void ToggleHitDeal(bool hit){
		string spriteName = "deal";
		if(hit){
			spriteName = "hit";
		}
		this.dealButton.GetComponent<UISprite>().spriteName = spriteName;
		this.dealButton.GetComponent<UIButton>().normalSprite = spriteName;
		this.isHit = hit;
	}

	public void SetDealHitActive(bool active){
		if (this.dealButton != null) {
			this.dealButton.isEnabled = active;
		}
	}

	public void SetStandActive(bool active){
		if (this.standButton != null) {
			this.standButton.isEnabled = active;
		}
	}

	public void SetDoubleActive(bool active){
		if (this.doubleButton != null) {
			this.doubleButton.isEnabled = active;
		}
	}

	public void SetSplitActive(bool active){
		if (this.splitButton != null) {
			this.splitButton.isEnabled = active;
		}
	}
	
	/// <summary>
	/// Gives all four buttons one state through the setters, each of which skips a null button
	/// reference.
	/// </summary>
	public void SetAllButtonsActive(bool active){
		SetDealHitActive(active);
		SetStandActive (active);
		SetDoubleActive (active);
		SetSplitActive (active);		
	}

	/// <summary>
	/// Returns to the start state: the deal picture (so the next click raises DealClick) and every
	/// button disabled until a caller enables them.
	/// </summary>
	public void Reset (){
		this.ToggleHitDeal (false);
		this.dealButton.isEnabled = false;
		this.doubleButton.isEnabled = false;
		this.standButton.isEnabled = false;
		this.splitButton.isEnabled = false;
	}

	public event EventHandler DealClick;
	public event EventHandler HitClick;

	public event EventHandler DoubleClick;
	public event EventHandler SplitClick;

	public event EventHandler StandClick;
}
