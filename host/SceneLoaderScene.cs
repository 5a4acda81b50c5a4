// The SceneLoader scene: LoadScene loads the scene that Gracz.SceneToLoad names, showing progress.
using UnityEngine;

namespace Host
{
    public static class SceneLoaderScene
    {
        public static void Build()
        {
            var load = Make.Obj<LoadScene>("SceneLoader");
            load.progressText = Make.UiText("ProgressText", load.gameObject);
            load.progressBar = Make.Obj<UnityEngine.UI.Image>("ProgressBar", load.gameObject);
        }
    }
}
