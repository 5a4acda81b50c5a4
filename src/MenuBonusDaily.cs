/*
 * Start points the inherited countdown at Gracz.dateChestBonus and its labels. nextStep pays out,
 * waits for the CommitBonus3 callback, then restarts the countdown from the refreshed date.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

/// <summary>
/// Daily bonus timed by Gracz.dateChestBonus.
/// </summary>
public class MenuBonusDaily : MenuBonus{
		UILabel title;
		UILabel countdown;

		void Start ()
		{
				mDate = Gracz.Instance.dateChestBonus;
				title = MenuPublicObjects.Instance.DailyTitle;
				countdown = MenuPublicObjects.Instance.DailyCountdown;
				
				StartCoroutine (startCountdown (title, countdown, "Daily Bonus Ready"));
		}
		
		public override IEnumerator nextStep ()
		{
				bonusAvaible = false;
				BonusInProgress = true;
				float win = 250f;
				// The payout is 250 × Level × BONUS3_PLAYER_MOD with a floor of 100. For example,
				// if Level × mod is 0.2, the payout is 50, which is raised to 100.
				float modifier = Gracz.Instance.Level * Settings.BONUS3_PLAYER_MOD;
				win *= modifier;
				if (win < 100) {
						win = 100;
				}

				Gracz.Instance.Balance += win;
				MenuPublicObjects.Instance.SetBonusWinLabel (win);

				// Waits for the server commit so dateChestBonus holds the next due time before the
				// countdown restarts.
				bool waitforcommit = true;
				ConnectionManager.Instance.CommitBonus3 (() => {
						waitforcommit = false;
				});

				while (waitforcommit) {
						yield return new WaitForSeconds (Time.deltaTime);
				}

				yield return new WaitForSeconds (1);
				mDate = Gracz.Instance.dateChestBonus;
				StartCoroutine (startCountdown (title, countdown, "Daily Bonus Ready"));

				yield return new WaitForSeconds (1);
				// BonusInProgress stays true until two seconds after the countdown restarts, so
				// StartLoading ignores taps until then.
				BonusInProgress = false;
		}
}
