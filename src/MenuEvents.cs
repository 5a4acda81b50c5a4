/*
 * Names the menu actions and bonus features. SceneToLoad maps each menu action to its scene name
 * in Settings.
 */
using UnityEngine;

public static class MenuEvents
{
	/// <summary>
	/// The declaration order sets the underlying values. None is 0, which is also the default for
	/// an unset field.
	/// </summary>
	public enum EventName
	{
		None,
		EgiptSlots,
		WesternSlots,
		HollywoodSlots,
		BlackJack,
		Poker,
		Bingo,
		MoveTo,
		VR3DSwitch,
		HomeButton,
		ClassicSlots,
		GreeceSlots,
		FruitSlots
	}
	
	public enum FeatureEventName
	{
		DailyBonus,
		WheelOfFortune,
		Safe,
		None		
	}

	
	/// <summary>
	/// Returns null for None, MoveTo, VR3DSwitch and any unlisted value. MenuController skips
	/// loading on null, and MoveTo and VR3DSwitch are handled there without loading a scene.
	/// </summary>
	public static string SceneToLoad (MenuEvents.EventName ev)
	{
		switch (ev) {
		case MenuEvents.EventName.None:
			return null;
		case MenuEvents.EventName.BlackJack:
			return Settings.SCENE_BLACK_JACK;
		case MenuEvents.EventName.Poker:
			return Settings.SCENE_POKER;
		case MenuEvents.EventName.Bingo:
			return Settings.SCENE_BINGO;
		case MenuEvents.EventName.EgiptSlots:
			return Settings.SCENE_EGIPT_SLOTS;
		case MenuEvents.EventName.WesternSlots:
			return Settings.SCENE_WESTERN_SLOTS;
		case MenuEvents.EventName.HollywoodSlots:
			// HollywoodSlots loads SCENE_ZODIAC_SLOTS.
			return Settings.SCENE_ZODIAC_SLOTS;
		case MenuEvents.EventName.HomeButton:
			return Settings.MENU_SCENE;
		case MenuEvents.EventName.ClassicSlots:
			return Settings.SCENE_CLASSIC_SLOTS;
		case MenuEvents.EventName.GreeceSlots:
			return Settings.SCENE_GREECE_SLOTS;
        case MenuEvents.EventName.FruitSlots:
			return Settings.SCENE_FRUIT_SLOTS;                
		}
		return null;
	}
		
}
