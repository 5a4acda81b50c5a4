/*
 * Applies body, hair and shoe colours to a character's materials through their emission colour.
 * When enabled, a computer-controlled character gets random colours from the Settings lists. The
 * player's character instead gets the hex strings saved in PlayerPrefs. savePlayer writes those
 * strings back, and disabling a player character saves automatically.
 */
using UnityEngine;

public class CharacterCustomize : MonoBehaviour {
    public bool isCPU;
    private RandomGenerator random;

    public GameObject body;
	public GameObject hair;
	public GameObject shoes;
	public GameObject dress;
	
	private static readonly string BODY_COLOR_TAG = "prefsbodycolor";
	private static readonly string HAIR_COLOR_TAG = "prefshaircolor";
	private static readonly string SHOES_COLOR_TAG = "prefsshoescolor";
	
	private Material bodyMaterial;
	private Material hairMaterial;
	private Material shoesMaterial;
	private Material dressMaterial;
	
	void Start () {
	}

    public void ChangeBodyColor(Color color)
    {
        bodyMaterial.SetColor("_EmissionColor", color);
    }

    public void ChangeHairColor(Color color)
    {
        hairMaterial.SetColor("_EmissionColor", color);
    }

    public void ChangeShoesColor(Color color)
    {
        shoesMaterial.SetColor("_EmissionColor", color);
    }

    void OnEnable()
    {
        // Reading renderer.material gives each renderer its own material instance, so colour
        // changes affect only this character.
        bodyMaterial = body.GetComponent<SkinnedMeshRenderer>().material;
        hairMaterial = hair.GetComponent<SkinnedMeshRenderer>().material;
        shoesMaterial = shoes.GetComponent<SkinnedMeshRenderer>().material;

        if (dress != null)
        {
            dressMaterial = dress.GetComponent<SkinnedMeshRenderer>().material;
        }

        if (isCPU)
        {
            random = new RandomGenerator();
            // One random index per list picks the hair, skin and shoe colours independently.
            int index = random.GetInt(0, Settings.hairColors.Count - 1);
            ChangeHairColor(Settings.hairColors[index]);

            index = random.GetInt(0, Settings.skinColors.Count - 1);
            ChangeBodyColor(Settings.skinColors[index]);

            index = random.GetInt(0, Settings.shoesColors.Count - 1);
            ChangeShoesColor(Settings.shoesColors[index]);
        }
        else
        {
            // With nothing saved yet, each part defaults to "FFFFFF", which is white.
            string bodyColor = PlayerPrefs.GetString(BODY_COLOR_TAG, "FFFFFF");
            string hairColor = PlayerPrefs.GetString(HAIR_COLOR_TAG, "FFFFFF");
            string shoesColor = PlayerPrefs.GetString(SHOES_COLOR_TAG, "FFFFFF");

            Color body = ParseHexColor(bodyColor);
            Color hair = ParseHexColor(hairColor);
            Color shoes = ParseHexColor(shoesColor);

            ChangeBodyColor(body);
            ChangeHairColor(hair);
            ChangeShoesColor(shoes);
        }
    }

    public void savePlayer()
    {
        // Colours are stored as RGBA hex without a leading '#', for example white as "FFFFFFFF";
        // ParseHexColor adds the '#' back when reading.
        string bodyColor = ColorUtility.ToHtmlStringRGBA(bodyMaterial.GetColor("_EmissionColor"));
        string hairColor = ColorUtility.ToHtmlStringRGBA(hairMaterial.GetColor("_EmissionColor"));
        string shoesColor = ColorUtility.ToHtmlStringRGBA(shoesMaterial.GetColor("_EmissionColor"));

        PlayerPrefs.SetString(BODY_COLOR_TAG, bodyColor);
        PlayerPrefs.SetString(HAIR_COLOR_TAG, hairColor);
        PlayerPrefs.SetString(SHOES_COLOR_TAG, shoesColor);
        // Forces the PlayerPrefs values to disk now rather than at application exit.
        PlayerPrefs.Save();
    }

    void OnDisable()
    {
        // A computer player's random colours are not the player's to keep.
        if (!isCPU)
        {
            savePlayer();
        }
    }

    private Color ParseHexColor(string hex)
    {
        Color customColor = Color.white;
        // Accepts both the six-digit default and the eight-digit RGBA form that savePlayer writes.
        ColorUtility.TryParseHtmlString("#" + hex, out customColor);
        return customColor;
    }
}
