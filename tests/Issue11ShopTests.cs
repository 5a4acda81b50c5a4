// Issue 11: the shop. Opened, used and closed like a player from the menu and a game; the billing
// stand-in answers unpaid unless the test itself sets StandardPurchasingModule.PayNextPurchaseForTest.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class Issue11ShopTests
    {
        /// <summary>
        /// Expected coins, diamonds and shown coin text per pack, indexed by pack minus 1. The
        /// shown text uses dots as group separators, e.g. 1500000 shows as "1.500.000".
        /// </summary>
        static readonly (float coins, float diamonds, string shown)[] Packs =
        {
            (10000, 1, "10.000"), (50000, 5, "50.000"), (200000, 15, "200.000"),
            (500000, 40, "500.000"), (1500000, 90, "1.500.000"), (4000000, 200, "4.000.000")
        };

        static Play ToMenu()
        {
            // The static flag is cleared at every start, so a purchase is paid only when a test
            // sets it itself.
            StandardPurchasingModule.PayNextPurchaseForTest = false;
            var play = new Play();
            play.GuestToMenu();
            play.Run("wait 1");
            return play;
        }

        /// <summary>
        /// GameObject.Find returns active objects only, so false also covers a panel that exists
        /// but is hidden.
        /// </summary>
        static bool Shows(string name) { var g = GameObject.Find(name); return g != null; }
        static string Text(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }
        static float Balance { get { return Gracz.Instance.Balance; } }
        static float Diamond { get { return Gracz.Instance.Diamond; } }

        /// <summary>Selects pack n (1 to 6) and buys it; paid only when the test says so.</summary>
        static string Buy(Play play, int pack, bool paid)
        {
            // Set just before the clicks so the flag applies to this purchase.
            StandardPurchasingModule.PayNextPurchaseForTest = paid;
            return play.Run("click ShopPack" + pack, "click ShopBuyButton", "wait 0.2");
        }

        [Fact]
        public void TheBuyButtonTheNoFundsDialogAndTheCashierOpenTheInitializedShop()
        {
            using (var play = ToMenu())
            {
                Assert.False(Shows("ShopPanel"));
                play.Run("click ShopButton");
                Assert.True(Shows("ShopPanel"));
                // OnInitialized replaced the scene's placeholder prices with the store's product data.
                for (int i = 1; i <= 6; i++) Assert.NotEqual("...", Text("ShopPack" + i + "/Price"));
                play.Run("click ShopCloseButton");
                Assert.False(Shows("ShopPanel"));

                // Holding the cashier for 1.5 seconds also opens the shop.
                play.Run("press MenuCashier", "wait 1.5", "release MenuCashier");
                Assert.True(Shows("ShopPanel"));
                play.Run("click ShopCloseButton");

                play.EnterGame("Poker");
                // Fifty is below the 100 a deal takes (see the pause test). The deal therefore
                // brings up the no funds dialog, whose Yes opens the shop and removes the dialog.
                Gracz.Instance.Balance = 50;
                play.Run("click DealButton", "wait 2", "click NoFoundsYesButton");
                Assert.True(Shows("ShopPanel"));
                Assert.False(Shows("NoFoundsDialog(Clone)"));
            }
        }

        [Fact]
        public void AnUnpaidPurchaseCreditsNothingAndAPaidOneCreditsThePackOnceAndSaves()
        {
            using (var play = ToMenu())
            {
                play.Run("click ShopButton");
                float balance = Balance, diamond = Diamond;
                // Unpaid: both balances are unchanged, there is no confirmation panel and no
                // purchase flag.
                Buy(play, 2, false);
                Assert.Equal(balance, Balance);
                Assert.Equal(diamond, Diamond);
                Assert.False(Shows("BuyConfirmPanel"));
                Assert.False(Gracz.Instance.isAnyPurchaseComplete);

                // The failed purchase ended, so a new one starts: this one is paid.
                Buy(play, 2, true);
                Assert.Equal(balance + 50000, Balance);
                Assert.Equal(diamond + 5, Diamond);
                Assert.True(Gracz.Instance.isAnyPurchaseComplete);
                Assert.Equal("Purchase successful", Text("BuyConfirmTitle"));
                Assert.Equal("50.000", Text("BuyConfirmCoins"));
                Assert.Equal("5", Text("BuyConfirmDiamonds"));
                // The save is read right after the paid purchase without a quit, so the new
                // balance must already be on disk.
                string save = File.ReadAllText(Path.Combine(play.DataFolder, GameData.SAVE_FILE_NAME));
                Assert.Contains("\"Balance\": " + (balance + 50000), save);

                // Closing the confirmation must not credit the pack a second time.
                play.Run("click BuyConfirmOkButton", "wait 1");
                Assert.False(Shows("BuyConfirmPanel"));
                Assert.Equal(balance + 50000, Balance);
            }
        }

        [Fact]
        public void ClosingTheShopGoesBackToPlayAndPauseSkipsThePauseMenuWhileTheShopShows()
        {
            using (var play = ToMenu())
            {
                play.EnterGame("Poker");
                // Pausing while the shop shows leaves timeScale at 1 and creates no pause canvas.
                play.Run("click ShopButton", "pause", "resume");
                Assert.False(Shows("PauseCanvas(Clone)"));
                Assert.Equal(1f, Time.timeScale);

                play.Run("click ShopCloseButton");
                float balance = Balance;
                play.Run("click DealButton", "wait 2");
                // After closing, a deal takes 100 as usual, so play resumes normally.
                Assert.Equal(balance - 100, Balance);

                play.Run("pause");
                // With the shop closed, pause opens the pause menu again.
                Assert.True(Shows("PauseCanvas(Clone)"));
            }
        }

        [Fact]
        public void EachPackCreditsItsOwnCoinsAndDiamonds()
        {
            using (var play = ToMenu())
            {
                play.Run("click ShopButton");
                // Balances are read afresh each round, so every pack's credit is checked on its
                // own. The confirmation is closed before the next buy.
                for (int pack = 1; pack <= 6; pack++)
                {
                    float balance = Balance, diamond = Diamond;
                    Buy(play, pack, true);
                    Assert.Equal(balance + Packs[pack - 1].coins, Balance);
                    Assert.Equal(diamond + Packs[pack - 1].diamonds, Diamond);
                    Assert.Equal(Packs[pack - 1].shown, Text("BuyConfirmCoins"));
                    // Diamonds are shown as the float's plain text, e.g. 200 as "200".
                    Assert.Equal(Packs[pack - 1].diamonds.ToString(), Text("BuyConfirmDiamonds"));
                    play.Run("click BuyConfirmOkButton");
                }
            }
        }

        [Fact]
        public void AProductTheShopDoesNotKnowCreditsNothing()
        {
            using (var play = ToMenu())
            {
                play.Run("click ShopButton");
                var shop = GameObject.Find("ShopCanvas").GetComponent<Shop>();
                // An ID that matches none of the six packs.
                var definition = new ProductDefinition("casino.vr.pack7", "casino.vr.pack7", ProductType.Consumable);
                // Product and PurchaseEventArgs have non-public constructors, so reflection builds
                // them to hand ProcessPurchase an event directly.
                var product = (Product)Activator.CreateInstance(typeof(Product), BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new object[] { definition, new ProductMetadata("", "", "", "", 0m) }, null);
                var args = (PurchaseEventArgs)Activator.CreateInstance(typeof(PurchaseEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new object[] { product }, null);
                float balance = Balance, diamond = Diamond;
                shop.ProcessPurchase(args);
                // The wait lets any follow-up of the purchase run before checking that nothing
                // changed.
                play.Run("wait 0.1");
                Assert.Equal(balance, Balance);
                Assert.Equal(diamond, Diamond);
                Assert.False(Gracz.Instance.isAnyPurchaseComplete);
                Assert.False(Shows("BuyConfirmPanel"));
            }
        }
    }
}
