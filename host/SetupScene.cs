// The character creator's two scenes. CharacterChoice: its gender panel (male, female, next) and its
// customize panel (skin, hair and shoe colour switches with their previews and arrows, save, back),
// the CharacterChoice component wired to them and to the two character prefabs. Setup, which
// CharacterChoice.CustomizeSave loads: the player's character in the colours CharacterCustomize
// saved, and the home button that goes on to the menu.
using UnityEngine;

namespace Host
{
    public static class SetupScene
    {
        public static void Build()
        {
            Make.Obj<Camera>("Main Camera").tag = "MainCamera";
            MenuScene.Character("PlayerCharacter", false);
            var uiRoot = Make.Obj<UIRoot>("UI Root").gameObject;
            var home = Make.Obj<HomeButton>("HomeButton", uiRoot);
            EventDelegate.Add(home.gameObject.AddComponent<UIButton>().onClick, home.GoHome);
            Make.Label("Label", home.gameObject, "Play");
        }
    }

    public static class CharacterChoiceScene
    {
        public const string Name = "CharacterChoice";

        public static void Build()
        {
            Make.Obj<Camera>("Main Camera").tag = "MainCamera";
            var choice = Make.Obj<CharacterChoice>("CharacterChoice");
            choice.malePrefab = (GameObject)Engine.Asset(MenuScene.MaleAsset);
            choice.femalePrefab = (GameObject)Engine.Asset(MenuScene.FemaleAsset);
            var uiRoot = Make.Obj<UIRoot>("UI Root").gameObject;

            var gender = choice.GenderPanel = Make.Obj("GenderPanel", uiRoot);
            Make.Label("GenderTitle", gender, "Choose your character");
            Make.Button("MaleButton", gender, choice.GenderSelectMale, "Male");
            Make.Button("FemaleButton", gender, choice.GenderSelectFemale, "Female");
            choice.GenderNextButton = Make.Button("GenderNextButton", gender, choice.GenderNext, "Next");

            var custom = choice.CustomizeCharacterPanel = Make.Obj("CustomizePanel", uiRoot);
            choice.skinColorSwitch = Switch<SkinColorSwitch>("Skin", custom);
            choice.hairColorSwitch = Switch<HairColorSwitch>("Hair", custom);
            choice.shoeColorSwitch = Switch<ShoesColorSwitch>("Shoes", custom);
            Make.Button("SaveButton", custom, choice.CustomizeSave, "Save");
            Make.Button("CustomizeBackButton", custom, choice.CostomizeBack, "Back");
        }

        /// <summary>A colour switch: its preview sprite and the previous / next arrows.</summary>
        static T Switch<T>(string name, GameObject panel) where T : ColorSwitch
        {
            var colorSwitch = Make.Obj<T>(name + "ColorSwitch", panel);
            Make.Label(name + "Title", colorSwitch.gameObject, name);
            colorSwitch.colorPreview = Make.Sprite(name + "Preview", colorSwitch.gameObject, "white");
            Make.Button(name + "PrevButton", colorSwitch.gameObject, colorSwitch.PreviousItem, "<");
            Make.Button(name + "NextButton", colorSwitch.gameObject, colorSwitch.NextItem, ">");
            return colorSwitch;
        }
    }
}
