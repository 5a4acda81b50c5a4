using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadScene : MonoBehaviour
{
    public Text progressText;
    public Image progressBar;

    /// <summary>
    /// Loads the scene that Gracz.SceneToLoad names asynchronously and mirrors progress onto the
    /// optional text and fill bar every frame.
    /// </summary>
    IEnumerator Start()
    {
        AsyncOperation loading = SceneManager.LoadSceneAsync(Singleton<Gracz>.Instance.SceneToLoad);
        while (!loading.isDone)
        {
            yield return new WaitForEndOfFrame();
            if (progressText != null)
                progressText.text = "Loading: " + Mathf.Round(loading.progress * 100) + "%";
            if (progressBar != null)
                progressBar.fillAmount = loading.progress;
        }
        yield return loading;
    }
}
