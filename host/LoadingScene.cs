// The Loading scene (after the login choice): LoadMenuAsync connects and loads the saved game, then
// the menu; the toast tells the connection's state.
using UnityEngine;

namespace Host
{
    public static class LoadingScene
    {
        public static void Build()
        {
            Make.Obj<LoadMenuAsync>("Loading");
            var toast = Make.Obj<Toast>("Toast");
            toast.Label = Make.Label("ToastLabel", toast.gameObject);
            toast.Label.gameObject.SetActive(false);
        }
    }
}
