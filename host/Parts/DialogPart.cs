// The DialogWindowManager object with its question window, as the menu and game scenes hold it:
// the window (hidden by the manager's Awake) with its title, question and diamond price labels and
// the Yes / No buttons wired to YesClick / NoClick.
using UnityEngine;

namespace Host
{
    public static class DialogPart
    {
        public static void Build(GameObject uiRoot)
        {
            var manager = Make.Obj<DialogWindowManager>("DialogWindowManager", uiRoot);
            var window = Make.Sprite("DialogWindow", manager.gameObject, "dialog_bg").gameObject;
            manager.DialogWindow = window;
            manager.TitleLabel = Make.Label("DialogTitle", window);
            manager.QuestionLabel = Make.Label("DialogQuestion", window);
            var price = Make.Sprite("DialogPriceIcon", window, "diamond").gameObject;
            manager.PriceLabel = Make.Label("DialogPrice", price);
            Make.Button("DialogYesButton", window, manager.YesClick, "Yes");
            Make.Button("DialogNoButton", window, manager.NoClick, "No");
        }
    }
}
