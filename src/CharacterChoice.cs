/*
 * Drives a two-panel character creator. A gender choice spawns the matching prefab, then the
 * customize panel forwards colour events from the three switches to that character's
 * CharacterCustomize. Colour events that arrive before GenderNext are dropped because the script
 * reference is still null. Saving writes the colours and loads the Setup scene.
 */
using UnityEngine;

public class CharacterChoice : MonoBehaviour {
	[Header("Panels")]
	public GameObject GenderPanel;
	public GameObject CustomizeCharacterPanel;
	public UIButton GenderNextButton;
	[Header("Prefabs")]
	public GameObject malePrefab; 
	public GameObject femalePrefab;
	[Header("Scripts")]
	public SkinColorSwitch skinColorSwitch;
	public HairColorSwitch hairColorSwitch;
	public ShoesColorSwitch shoeColorSwitch;
	
	private GameObject character;
	private CharacterCustomize charCustomizationScript;
	/// <summary>
	/// Spawned characters are turned 180 degrees about the Y axis.
	/// </summary>
	private Quaternion rotation = Quaternion.Euler(new Vector3(0, -180, 0));
	
	void Start() {
		initValues();
	}

	void OnEnable() {
		// Handlers are attached and removed along with the component's enabled state, so a
		// disabled chooser stops reacting to the switches.
		skinColorSwitch.onColorChange += onSkinColorChange;
		hairColorSwitch.onColorChange += onHairColorChange;
		shoeColorSwitch.onColorChange += onShoesColorChange;
	}

	void OnDisable() {
		skinColorSwitch.onColorChange -= onSkinColorChange;
		hairColorSwitch.onColorChange -= onHairColorChange;
		shoeColorSwitch.onColorChange -= onShoesColorChange;
	}

	private void initValues() {
		CustomizeCharacterPanel.SetActive(false);
		// The next button stays off until a gender is picked, since GenderNext reads the spawned
		// character.
		GenderNextButton.enabled = false;
	}
	
	
	private void onSkinColorChange(object sender, ColorSwitch.ColorEventArgs data) {
		if(charCustomizationScript != null)
			charCustomizationScript.ChangeBodyColor(data.color);
	}
	
	private void onHairColorChange(object sender, ColorSwitch.ColorEventArgs data) {
		if(charCustomizationScript != null)
			charCustomizationScript.ChangeHairColor(data.color);
	}
	
	private void onShoesColorChange(object sender, ColorSwitch.ColorEventArgs data) {
		if(charCustomizationScript != null)
			charCustomizationScript.ChangeShoesColor(data.color);
	}
	
	public void GenderSelectMale() {
		// Destroying the previous choice first keeps only one character in the scene when the
		// player switches gender.
		DestroyPrefab();
		character = Instantiate(malePrefab, Vector3.zero, rotation) as GameObject;
		GenderNextButton.enabled = true;
	}
	
	public void GenderSelectFemale() {
		DestroyPrefab();
		character = Instantiate(femalePrefab, Vector3.zero, rotation) as GameObject;
		GenderNextButton.enabled = true;
	}
	
	public void GenderNext() {
		charCustomizationScript = character.GetComponent<CharacterCustomize>();
		GenderPanel.SetActive(false);
		CustomizeCharacterPanel.SetActive(true);
	}
	
	public void CustomizeSave() {
		charCustomizationScript.savePlayer();
		Application.LoadLevel("Setup");
	}
	
	public void CostomizeBack() {
		CustomizeCharacterPanel.SetActive(false);
		// Going back keeps the spawned character and its script; a new gender choice replaces it.
		GenderPanel.SetActive(true);
	}

	private void DestroyPrefab() {
		if(character != null) {
			Destroy(character);
		}
	}
}
