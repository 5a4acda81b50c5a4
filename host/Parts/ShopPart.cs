// The shop canvas (ShopCanvas) a scene holds: the Shop with its panel (six pack buttons with their
// price labels, buy, restore and close buttons) and the purchase confirmation panel.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Puts the Shop component on a root object with a Canvas and hands it the objects it uses: a
    /// panel of Packs pack buttons, each selecting its own index, then the buy, restore and close
    /// buttons, plus a confirmation panel whose three texts the Shop keeps.
    /// </summary>
    public static class ShopPart
    {
        public const int Packs = 6;

        public static void Build()
        {
            var canvas = Make.Obj("ShopCanvas");
            canvas.AddComponent<Canvas>();
            var shop = canvas.AddComponent<Shop>();

            shop.ShopPanel = Make.Obj("ShopPanel", canvas);
            Make.UiText("ShopTitle", shop.ShopPanel, "Shop");
            shop.ProductLabels = new UnityEngine.UI.Text[Packs];
            for (int i = 0; i < Packs; i++)
            {
                // Copied on each pass so every lambda keeps its own value, 0 to 5; a captured i
                // would be 6 for all buttons once the loop ends.
                int index = i;
                var pack = Make.UiButton("ShopPack" + (i + 1), shop.ShopPanel, () => shop.SelectItem(index), "Pack " + (i + 1));
                // Indexes line up: the "ShopPack1" button selects 0, and its price text, starting
                // as "...", is ProductLabels[0].
                shop.ProductLabels[i] = Make.UiText("Price", pack.gameObject, "...");
            }
            Make.UiButton("ShopBuyButton", shop.ShopPanel, shop.BuyItem, "Buy");
            shop.RestoreButton = Make.UiButton("RestoreButton", shop.ShopPanel, shop.RestoreTransactions, "Restore purchases").gameObject;
            Make.UiButton("ShopCloseButton", shop.ShopPanel, () => shop.SwitchShopPanel(false), "Close");

            var confirm = Make.Obj("BuyConfirmPanel", canvas);
            shop.BuyConfirmPanel = confirm;
            shop.BuyConfirmTitle = Make.UiText("BuyConfirmTitle", confirm);
            shop.BuyConfirmCoins = Make.UiText("BuyConfirmCoins", confirm);
            shop.BuyConfirmDiamonds = Make.UiText("BuyConfirmDiamonds", confirm);
            // OK only hides this panel and calls nothing on the Shop.
            Make.UiButton("BuyConfirmOkButton", confirm, () => confirm.SetActive(false), "OK");
        }
    }
}
