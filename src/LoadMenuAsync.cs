using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The Loading scene after the login choice: connects in the chosen mode, then loads the saved
/// game into the player and the achievements, then the menu once the achievements are set up.
/// </summary>
public class LoadMenuAsync: MonoBehaviour
{


    void Start()
    {
		ConnectionManager.Instance.Connect(connected, noConnection, noConnection);
    }

    void Update()
    {

    }

	void connected()
	{
		Singleton<Gracz>.Instance.SetupGracz(GameData.Load());
		AchievementsManager.Instance.StartCoroutine(AchievementsManager.Instance.Setup());
		StartCoroutine(LoadMenuAfterSetup());
	}

	IEnumerator LoadMenuAfterSetup()
	{
		while (AchievementsManager.Instance.isSetupInProgress)
			yield return null;
		SceneManager.LoadSceneAsync(Settings.MENU_SCENE);
	}

	void noConnection()
	{
		Toast.Instance.Show(Toast.Type.NO_CONNECTION);
	}
}
