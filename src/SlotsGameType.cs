/*
 * Skins the shared slot scene for the machine chosen in Settings.CurrentSlotsToLoad. In Awake it
 * looks up that machine's index and uses it to pick the atlas, atlas material, two mesh materials
 * and background sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotsGameType : MonoBehaviour {
	public UIAtlas defaultAtlas;
	public UIAtlas replacementatlas;
	public UIAtlas[] SlotsAtlases;
	public UnityEngine.Material[] SlotsAtlasesMat;
	public UnityEngine.Material[] SlotsMaterials;
	public UnityEngine.Material[] SlotsBodyMaterials;
	public UnityEngine.Sprite[] SlotsBackgroundSprites;
	public MeshRenderer SlotsMR;
	public GameObject BottomPanel;
	public GameObject MiddlePanel;
	public GameObject Ui3D;
	public ReelRenderer mReelRenderer;
	public UI2DSprite SlotsBackground;
	private List<UISprite> uiSprites;
	/// <summary>
	/// One index serves every array, so all five skin arrays must list the machines in the same
	/// order.
	/// </summary>
	int _idxSlots;
	

	private void Awake()
	{
		uiSprites = new List<UISprite>();

		_idxSlots = Settings.GetSlotsIndex(Settings.CurrentSlotsToLoad);
		defaultAtlas.replacement = SlotsAtlases[_idxSlots];
		defaultAtlas.spriteMaterial = SlotsAtlasesMat[_idxSlots];

		// Renderer.materials returns a copy, so slots 0 and 1 are replaced in the copy and the
		// array is assigned back.
		Material[] materials = SlotsMR.materials;
		materials [0] = SlotsBodyMaterials [_idxSlots];
		materials [1] = SlotsMaterials [_idxSlots];
		SlotsMR.materials = materials;

		SlotsBackground.sprite2D = SlotsBackgroundSprites [_idxSlots];
	}
}
