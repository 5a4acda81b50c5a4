using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

/// <summary>
/// Safe bonus timed by Gracz.dateSafeBonus, paid after the open animation.
/// </summary>
public class MenuBonusSafe : MenuBonus {
		
		public GameObject safe;
		UILabel title;
		UILabel countdown;

		// Use this for initialization
		void Start ()
		{
				mDate = Gracz.Instance.dateSafeBonus;
				title = MenuPublicObjects.Instance.SafeTitle;
				countdown = MenuPublicObjects.Instance.SafeCountdown;
				
				StartCoroutine (startCountdown (title, countdown, "Safe Bonus Ready"));
				
				// Collects every safe instance so all lock together while one pays out.
				allInstances = GameObject.FindObjectsOfType<MenuBonusSafe> ();
				
		}

		

		private MenuBonusSafe[] allInstances;
		
		public override IEnumerator nextStep ()
		{
				Animation anim = safe.GetComponent<Animation> ();
				// A playing animation means a payout or close is under way, so another request is
				// dropped.
				if (anim.isPlaying) {
						yield break;
				}
				
				foreach (MenuBonusSafe mbs in allInstances) {
						mbs.bonusAvaible = false;
						mbs.BonusInProgress = true;
				}
				
				// Rewinds every clip to play forward from the start.
				foreach (AnimationState state in anim) {
						state.speed = 1;
						state.time = 0;
				}
				
				anim.Play ();
				
				while (anim.isPlaying) {
						yield return new WaitForSeconds (Time.deltaTime);
				}

				

				// 500 to 1000 scaled by a tenth of the level, e.g. 800 at level 3 gives 240; under
				// 100 is raised to 100.
				float win = new RandomGenerator().GetInt(500,1000);
				float modifier = Gracz.Instance.Level * Settings.BONUS2_PLAYER_MOD;
				win *= modifier;
				if (win < 100) {
						win = 100;
				}
				
				Gracz.Instance.Balance += win;
				MenuPublicObjects.Instance.SetBonusWinLabel (win);

				

				
				// Waits for the commit so dateSafeBonus holds the next due time before restarting the
				// countdown.
				bool waitingForCommit = true;
				ConnectionManager.Instance.CommitBonus2 (() => {
						waitingForCommit = false;
				});

				while (waitingForCommit) {
						yield return new WaitForSeconds (Time.deltaTime);
				}

				yield return new WaitForSeconds (1);
				// Every instance was locked above, so each restarts its countdown to become
				// available again.
				foreach (MenuBonusSafe mbs in allInstances) {
						mbs.mDate = Gracz.Instance.dateSafeBonus;
						mbs.StartCoroutine (mbs.startCountdown (mbs.title, mbs.countdown, "Safe Bonus Ready"));
				}
				
				yield return new WaitForSeconds (4);
				
				// Playing at speed -1 from the clip end runs the open animation backwards to close
				// the safe.
				foreach (AnimationState state in anim) {
						state.speed = -1;
						state.time = state.length;
				}
				
				anim.Play ();
				foreach (MenuBonusSafe mbs in allInstances) {
						mbs.BonusInProgress = false;
				}
		}
}
