/*
 * Locks every wheel instance and spins the wheel by raising the Animator's WheelSpeed for a random
 * time. It then coasts, slows to a stop and pays wheelReward[wheelRewardIdx]. After the
 * CommitBonus1 callback, it restarts each instance's countdown from dateFortuneBonus.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.EventSystems;

/// <summary>
/// Wheel bonus timed by Gracz.dateFortuneBonus; the Animator's WheelSpeed drives the spin.
/// </summary>
public class MenuBonusWheel : MenuBonus {

	public GameObject wheelOfFortune;
	UILabel title;
	UILabel countdown;

	private bool whellSpinning = false;

	Animator animator;

	/// <summary>
	/// Reward per slot. wheelRewardIdx must be between 0 and 11, or the lookup at payout throws.
	/// </summary>
	float[] wheelReward = new float[] {1000, 100, 1500, 75, 2500, 25, 3000, 50, 2000, 750, 1500, 500};

	void Start ()
	{
		mDate = Gracz.Instance.dateFortuneBonus;
		title = MenuPublicObjects.Instance.WheelTitle;
		countdown = MenuPublicObjects.Instance.WheelCountdown;
		animator = wheelOfFortune.GetComponent<Animator> ();
		animator.SetFloat ("WheelSpeed", 0);
		StartCoroutine (startCountdown (title, countdown, "Wheel Of Fortune Bonus Ready"));

		allInstances = GameObject.FindObjectsOfType<MenuBonusWheel> ();
	}

	/// <summary>
	/// Read only at payout and never set in this class.
	/// </summary>
	public int wheelRewardIdx { get; set; }

	private MenuBonusWheel[] allInstances;

	public override IEnumerator nextStep ()
	{
		// Locking every instance found at Start stops other wheel objects from starting a second
		// spin meanwhile.
		foreach (MenuBonusWheel mbs in allInstances) {
			mbs.bonusAvaible = false;
			mbs.BonusInProgress = true;
		}

		yield return new WaitForSeconds (Time.deltaTime);

		float speed = 0;
		float time = 0;
		float speedUpTime = UnityEngine.Random.Range (1.5f, 2.5f);
		// Speed grows by the elapsed time, so a speedUpTime of 2 s peaks near a speed of 2.
		while (time < speedUpTime) {
			yield return new WaitForSeconds (Time.deltaTime);
			time += Time.deltaTime;
			speed += Time.deltaTime;
			animator.SetFloat ("WheelSpeed", speed);
		}

		// Keep Spining for a while
		yield return new WaitForSeconds (1.5f);
	
		// Slows down over the same duration, bringing speed back toward 0. The explicit 0 below
		// clears any remainder left by uneven frame times.
		while (time > 0) {
			yield return new WaitForSeconds (Time.deltaTime);
			time -= Time.deltaTime;
			speed -= Time.deltaTime;
			animator.SetFloat ("WheelSpeed", speed);
		}

		yield return new WaitForSeconds (1);
		speed = 0;
		animator.SetFloat ("WheelSpeed", speed);

		yield return new WaitForSeconds (2);

		Debug.Log ("idx " + wheelRewardIdx);
		Debug.Log ("win " + wheelReward [wheelRewardIdx]);
		Gracz.Instance.Balance += wheelReward [wheelRewardIdx];
		MenuPublicObjects.Instance.SetBonusWinLabel (wheelReward [wheelRewardIdx]);
		
		// Waits for the commit so dateFortuneBonus holds the next due time before restarting the countdown.
		bool waitForComit = true;
		ConnectionManager.Instance.CommitBonus1 (() => {
			waitForComit = false;
		});

		while (waitForComit) {
			yield return new WaitForSeconds (Time.deltaTime);
		}

		yield return new WaitForSeconds (1);
		
		// Every instance was locked above, so each restarts its countdown to become available again.
		foreach (MenuBonusWheel mbs in allInstances) {
			mbs.mDate = Gracz.Instance.dateFortuneBonus;
			mbs.StartCoroutine (mbs.startCountdown (mbs.title, mbs.countdown, "Wheel Of Fortune Bonus Ready"));
			// BonusInProgress is cleared here, but bonusAvaible stays false until the restarted
			// countdown ends.
			mbs.BonusInProgress = false;
		}
				
	}

}
