// The menu's bonus objects, hold (3D) or gaze (VR) to use: the wheel of fortune (its disc turned by
// iTween, the sector label), the safe and the treasure chest (each with its legacy open Animation) and
// the drink bar's three lucky drinks (1, 2 and 3 diamonds).
using UnityEngine;

namespace Host
{
    public static class MenuBonusesPart
    {
        public static void Build(GameObject menuRoot)
        {
            var bonuses = Make.Obj("Bonuses", menuRoot);

            var wheel = Item<MenuInteractiveItem_WheelOfFortune>("WheelOfFortune", bonuses);
            wheel.KoloKurwa = Make.Obj("WheelDisc", wheel.gameObject);
            wheel.WinLabel = Make.Label("WheelWinLabel", wheel.gameObject);

            Item<MenuInteractiveItem_Sejf>("Safe", bonuses, "SafeOpen");
            Item<MenuInteractiveItem_Chest>("TreasureChest", bonuses, "ChestOpen");

            var bar = Make.Obj("DrinkBar", bonuses);
            for (int price = 1; price <= 3; price++)
            {
                var drink = Item<MenuInteractiveItem_DrinkBar>("LuckyDrink" + price, bar);
                drink.mPrice = price;
                Make.Label("Price", drink.gameObject, price + " diamond" + (price > 1 ? "s" : ""));
            }
        }

        /// <summary>A hold/gaze object with its collider; openClip gives it a legacy Animation that does not play at start.</summary>
        static T Item<T>(string name, GameObject parent, string openClip = null) where T : MenuInteractiveItem
        {
            var g = Make.Obj(name, parent);
            g.AddComponent<BoxCollider>();
            if (openClip != null)
            {
                var anim = g.AddComponent<Animation>();
                anim.playAutomatically = false;
                anim.clip = new AnimationClip(openClip, 1f);
            }
            return g.AddComponent<T>();
        }
    }
}
