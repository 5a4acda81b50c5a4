/*
 * Tracks nine daily tasks against day counters read from AchievementsManager, shows them in a list
 * UI, and lets the player claim each reward once. BasicSetup builds a fresh list under "UI Root"
 * after most scene loads. SetupFromAchievementManager marks the counters ready and subscribes to
 * their change event. That event shows an indicator circle when a finished task is still
 * unclaimed, then rebuilds the list. Each rebuild rewrites titles and progress, greys every item,
 * re-enables finished unclaimed ones, and rebinds click handlers. Those handlers record the claim,
 * pay the reward and schedule another rebuild.
 */
using UnityEngine;
using System.Collections;

public class DailyTasksManager : MonoBehaviour
{
	public static DailyTasksManager Instance;

	public GameObject DailyTasksUiPrefab;
	GameObject dailyTasksUiGO;
	DailyTasksUi tasksUI;


	/// <summary>
	/// Reward per task index, shown on the claim label by disableAt and added to
	/// Gracz.Instance.Balance on claim; for example, claiming task 3 adds 500.
	/// </summary>
	int[] rewards = new int[] {  2000, 1000, 200, 500, 500, 500, 100, 100, 100 };

	/// <summary>
	/// Stays false until SetupFromAchievementManager runs. While false, CheckTask returns false and
	/// setupItem1 to setupItem8 show zero progress without touching AchievementsManager.
	/// </summary>
	bool achievementsReady;
	bool isButtonBlinking;

	/// <summary>
	/// Cached after the first tag lookup. FindGameObjectWithTag only finds active objects, so the
	/// cache is what lets a hidden circle be shown again.
	/// </summary>
	GameObject dailyTasksCircle;

	// Use this for initialization
	void Start ()
	{
		Instance = this;
	}
	
	/// <summary>
	/// A task counts here when CheckTask reports it done and its claimed flag is unset. Any such
	/// task shows the circle, but this handler never hides it; BasicSetup and SwitchVisibility do.
	/// The fixed bound of 9 requires CompletedDailyTasks to have at least nine entries.
	/// </summary>
	void OnGameVariablesChange (object sender, System.EventArgs e)
	{

		int uregisteredTaskCounter=0;

		for(int i=0;i<9;i++)
		{
			
			if(CheckTask(i))
			{
				if(!Gracz.Instance.CompletedDailyTasks[i])
				{
					uregisteredTaskCounter++;
				}
			}
		}

		if(uregisteredTaskCounter>0)
		{
			dailyTasksCircleSwitch(true);
		}

		SetupGUI ();
	}

	void dailyTasksCircleSwitch(bool enable)
	{
		if(dailyTasksCircle==null)
		{
			dailyTasksCircle = GameObject.FindGameObjectWithTag("DailyTasksCircleCounter");
		}

		if (dailyTasksCircle != null)
		{
			dailyTasksCircle.SetActive(enable);
		}
	}



	/// <summary>
	/// Compares one day counter with its target. For example, task 3 needs SpinsCurrentDay of 20 or
	/// more. Indexes outside 0 to 8 fall through and return false.
	/// </summary>
	public bool CheckTask(int _idx)
	{
		if(!achievementsReady)
		{
			return false;
		}

		switch(_idx)
		{
		case 0:
			// complate all
			int completed = 0;
			
			// Starts at 1 so task 0's own flag is not counted; seven claims give false, eight give
			// true.
			for(int i=1;i<Gracz.Instance.CompletedDailyTasks.Length;i++)
			{
				if(Gracz.Instance.CompletedDailyTasks[i])
				{
					completed++;
				}
			}
			
			if(completed>=8)
			{
				return true;
			}
			break;
		case 1:
			if(AchievementsManager.Instance.GameVariables.GameTimeCurrentDay>=10)
			{
				return true;
			}
			break;
		case 2:
			if(AchievementsManager.Instance.GameVariables.WinnedBalanceCurrentDay>=2000)
			{
				return true;
			}
			break;
		case 3:
			if(AchievementsManager.Instance.GameVariables.SpinsCurrentDay>=20)
			{
				return true;
			}
			break;
		case 4:
			if(AchievementsManager.Instance.GameVariables.BlackJackGamesCurrentDay>=10)
			{
				return true;
			}
			break;
		case 5:
			if(AchievementsManager.Instance.GameVariables.PokerGamesCurrentDay>=5)
			{
				return true;
			}
			break;
		case 6:
			if(AchievementsManager.Instance.GameVariables.TreasureChestCurrentDayUse>=1)
			{
				return true;
			}
			break;
		case 7:
			if(AchievementsManager.Instance.GameVariables.SafeCurrentDayUse>=1)
			{
				return true;
			}
			break;
		case 8:
			if(AchievementsManager.Instance.GameVariables.WheelOfFortuneCurrentDayUse>=1)
			{
				return true;
			}
			break;
		}

		return false;
	}

	public void SetupFromAchievementManager()
	{
		achievementsReady = true;
		// Each call adds another subscription, so calling it twice makes OnGameVariablesChange run
		// twice per change.
		AchievementsManager.Instance.OnGameVariablesChange += OnGameVariablesChange;
	}

	public void BasicSetup()
	{
		GameObject uiRootGO = GameObject.Find ("UI Root");

		// A new instance is made on every call, placed at the root's origin with unit scale so it
		// keeps the prefab's own layout.
		dailyTasksUiGO = Instantiate (DailyTasksUiPrefab);
		dailyTasksUiGO.transform.parent = uiRootGO.transform;
		dailyTasksUiGO.transform.localPosition = Vector3.zero;
		dailyTasksUiGO.transform.localScale = Vector3.one;
		
		tasksUI = dailyTasksUiGO.GetComponent<DailyTasksUi> ();
		// Toggles each GuiItems entry once; the returned state is ignored here.
		tasksUI.SwitchGuiItems ();

		dailyTasksCircleSwitch(false);
	}

	void OnLevelWasLoaded (int level)
	{
		// Scenes with build index 0, 1 or 7 get no task list; every other loaded level gets a new
		// one.
		if (level == 0 ||
			level == 1 ||
			level == 7)
			return;

		BasicSetup ();
	}

	public void SwitchVisibility()
	{
		// The list is rebuilt and the circle hidden only when the toggle leaves GuiItems[0]
		// active, that is, when the list was just opened.
		if(tasksUI.SwitchGuiItems())
		{
			SetupGUI();


			dailyTasksCircleSwitch(false);
		}
	}

	void SetupGUI()
	{
		setupItem0();
		setupItem1();
		setupItem2();
		setupItem3();
		setupItem4();
		setupItem5();
		setupItem6();
		setupItem7();
		setupItem8();

		for(int i=0;i<tasksUI.items.Length;i++)
		{
			// A per-iteration copy, so each click closure keeps its own index instead of sharing
			// the loop variable.
			int currentID = i;
			// Cleared before adding, so repeated rebuilds do not stack handlers that would pay the
			// reward several times per click.
			tasksUI.items[i].GetComponent<UIButton>().onClick.Clear();
			tasksUI.items[i].GetComponent<UIButton>().onClick.Add(
				new EventDelegate(delegate()
				                  {
					if(SoundManager.Instance!=null)
					{
						SoundManager.Instance.PlayClickSound();
					}

					tasksUI.items[currentID].Checkmark.enabled = !tasksUI.items[currentID].Checkmark.enabled;

					Gracz.Instance.CompletedDailyTasks[currentID] = true;

					Gracz.Instance.Balance+=rewards[currentID];

					GameAnalitics.LogDailyTaskClaimed(string.Format("Task: {0}",currentID));

					// The delayed rebuild greys the claimed item, because enableAt returns early
					// once its flag is set.
					StartCoroutine("refreshGUI");
				}));

			// Every rebuild shows the claimed flag, so a daily reset clears the checkmark.
			tasksUI.items[currentID].Checkmark.enabled = Gracz.Instance.CompletedDailyTasks[currentID];
		}
	}

	IEnumerator refreshGUI()
	{
		yield return new WaitForSeconds(Time.deltaTime);
		SetupGUI ();
	}

	/// <summary>
	/// Unlike CheckTask, this ignores achievementsReady; eight claimed tasks show "Completed: 8/8
	/// tasks" and enable task 0 unless it is already claimed.
	/// </summary>
	void setupItem0() // complate all
	{
		int idx = 0;

		disableAt (idx);

		tasksUI.items [idx].Title.text = "Complete all daily tasks";
		

		int completed = 0;

		for(int i=1;i<Gracz.Instance.CompletedDailyTasks.Length;i++)
		{
			if(Gracz.Instance.CompletedDailyTasks[i])
			{
				completed++;
			}
		}
		tasksUI.items [idx].SubTitle.text = string.Format ("Completed: {0}/8 tasks",completed);

		if(completed>=8)
		{

			enableAt(idx);
		}
	}

	void setupItem1() // play 10 min
	{
		int idx = 1;

		disableAt (idx);
		
		tasksUI.items [idx].Title.text = "Play Casino for 10 minutes";

		int minutes = achievementsReady?AchievementsManager.Instance.GameVariables.GameTimeCurrentDay:0;

		// Progress is clamped to the target, so 14 shows as 10/10. The same pattern runs in every
		// setupItem below.
		if(minutes>=10)
		{
			minutes = 10;

			enableAt(idx);
		}

		tasksUI.items [idx].SubTitle.text = string.Format ("Completed: {0}/10 minutes",minutes);
	}

	void setupItem2() // win 2k
	{
		int idx = 2;

		disableAt (idx);
		
		tasksUI.items [idx].Title.text = "Win 2000";
		
		// A float formatted with {0}, so a fractional win such as 1250.5 shows as "1250.5/2000
		// coins".
		float winned = achievementsReady?AchievementsManager.Instance.GameVariables.WinnedBalanceCurrentDay:0;
		
		if(winned >= 2000)
		{
			winned = 2000;
			
			enableAt(idx);
		}
		
		tasksUI.items [idx].SubTitle.text = string.Format ("Completed: {0}/2000 coins",winned);
	}

	void setupItem3() // spin 20
	{
		int idx = 3;

		disableAt (idx);
		
		tasksUI.items [idx].Title.text = "Spin 20 times in any slots";
		
		int spins = achievementsReady?AchievementsManager.Instance.GameVariables.SpinsCurrentDay:0;
		
		if(spins >= 20)
		{
			spins = 20;
			
			enableAt(idx);
		}
		
		tasksUI.items [idx].SubTitle.text = string.Format ("Completed: {0}/20 spins",spins);
	}

	void setupItem4() // bj 10
	{
		int idx = 4;

		disableAt (idx);

		tasksUI.items [idx].Title.text = "Play Black Jack 10 times";
		
		int blackjacks = achievementsReady?AchievementsManager.Instance.GameVariables.BlackJackGamesCurrentDay:0;
		
		if(blackjacks >= 10)
		{
			blackjacks = 10;
			
			enableAt(idx);
		}
		
		tasksUI.items [idx].SubTitle.text = string.Format ("Completed: {0}/10 games",blackjacks);
	}

	void setupItem5() // pk 5
	{
		int idx = 5;

		disableAt (idx);
		
		tasksUI.items [idx].Title.text = "Play 5 Poker games";
		
		int pokers = achievementsReady?AchievementsManager.Instance.GameVariables.PokerGamesCurrentDay:0;
		
		if(pokers >= 5)
		{
			pokers = 5;
			
			enableAt(idx);
		}
		
		tasksUI.items [idx].SubTitle.text = string.Format ("Completed: {0}/5 games",pokers);
	}

	void setupItem6() // tc 1
	{
		int idx = 6;

		disableAt (idx);
		
		tasksUI.items [idx].Title.text = "Open free Treasure Chest";

		int chests = achievementsReady?AchievementsManager.Instance.GameVariables.TreasureChestCurrentDayUse:0;

		if(chests >= 1)
		{
			chests = 1;
			
			enableAt(idx);
		}
		
		tasksUI.items [idx].SubTitle.text = string.Format ("Completed: {0}/1 chest opened",chests);
	}

	void setupItem7() // sa 1
	{
		int idx = 7;

		disableAt (idx);
		
		tasksUI.items [idx].Title.text = "Open free Safe bonus";


		int safes = achievementsReady?AchievementsManager.Instance.GameVariables.SafeCurrentDayUse:0;

		if(safes >= 1)
		{
			safes = 1;
			
			enableAt(idx);
		}
		
		tasksUI.items [idx].SubTitle.text = string.Format ("Completed: {0}/1 safe opened",safes);
	}

	void setupItem8() // wof 1
	{
		int idx = 8;
		
		disableAt (idx);
		
		tasksUI.items [idx].Title.text = "Spin the Wheel of Fortune";


		int shances = achievementsReady?AchievementsManager.Instance.GameVariables.WheelOfFortuneCurrentDayUse:0;

		if(shances >= 1)
		{
			shances = 1;
			
			enableAt(idx);
		}
		
		tasksUI.items [idx].SubTitle.text = string.Format ("Completed: {0}/1 Wheel of Fortune spins",shances);
	}

	/// <summary>
	/// Every setupItem calls this first, so no enabled state from an earlier rebuild carries over.
	/// </summary>
	void disableAt(int _idx)
	{
		tasksUI.items[_idx].ClaimRewardLabel.text = string.Format("{0}",rewards[_idx]);
		tasksUI.items[_idx].GetComponent<UIButton>().enabled = false;
		tasksUI.items[_idx].ClaimContainer.alpha = 0.5f;
	}

	/// <summary>
	/// Claimed tasks stay disabled and dimmed, which is what stops a second claim through the UI.
	/// </summary>
	void enableAt(int _idx)
	{
		if(Gracz.Instance.CompletedDailyTasks[_idx])
		{
			return;
		}

		tasksUI.items [_idx].GetComponent<UIButton> ().enabled = true;
		tasksUI.items[_idx].ClaimContainer.alpha = 1f;
	}

	void OnEnable()
	{
	}

	/// <summary>
	/// OnEnable does not resubscribe, so after a disable the handler stays off until
	/// SetupFromAchievementManager runs again.
	/// </summary>
	void OnDisable()
	{
		if(AchievementsManager.Instance!=null)
		{
			AchievementsManager.Instance.OnGameVariablesChange -= OnGameVariablesChange;
		}
	}
}
