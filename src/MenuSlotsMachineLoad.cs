/*
 * Slot-machine menu item that greys its emission colour while its scene is locked and restores it
 * once unlocked. It rechecks whenever Gracz raises OnSlotsUnlockedChange. After the load, nextStep
 * opens the scene if it is unlocked. Otherwise it shows an unlock dialog in 3D mode or a message
 * in VR.
 */
using UnityEngine;
using System.Collections;

public class MenuSlotsMachineLoad : MenuBonus  {

		[Header ("FOR GAMES LOADING")]
		public MenuEvents.EventName SceneToLoad;
		private bool isUnlocked = false;
		private Material myMaterial ;
		
		Color orgColor;
	

		// Use this for initialization
		void Start ()
		{
				// Renderer.materials returns this renderer's own instances, so the colour change
				// does not affect other objects that share the material.
				myMaterial = this.gameObject.GetComponent<MeshRenderer> ().materials [0];
				
				// Saved before any change so MakeAvaible can restore the original glow.
				orgColor = myMaterial.GetColor ("_EmissionColor");
				CheckAvailability ();
	}
	
	private void CheckAvailability ()
	{
			if(Singleton<Gracz>.Instance.checkSlotsUnlocked(MenuEvents.SceneToLoad(SceneToLoad))) {
					MakeAvaible ();
			}else {
					MakeUnAvaible ();		
			}
	}
	
	private void MakeAvaible ()
	{
			isUnlocked = true;
			myMaterial.SetColor ("_EmissionColor", orgColor);
	}
	
	private void MakeUnAvaible ()
	{
			isUnlocked = false;
			myMaterial.SetColor ("_EmissionColor", Color.grey);
	}

	 void OnEnable ()
	{
		// Subscribed while enabled and removed in OnDisable, so a disabled item does not react to
		// unlock changes.
		Gracz.Instance.OnSlotsUnlockedChange += OnSlotsUnlockedChange;
	}

	void OnDisable ()
	{
		// Skipped while quitting because Gracz may already be gone.
		if (!Game.Quitting) {
			Gracz.Instance.OnSlotsUnlockedChange -= OnSlotsUnlockedChange;
		}
	}

	private void OnSlotsUnlockedChange (object sender, System.EventArgs e)
	{
		CheckAvailability ();
	}


	public override void  StartLoading ()
	{
			StartCoroutine ("LoadItem");
	}


	public override IEnumerator nextStep ()
	{
			if (isUnlocked) {
					Application.LoadLevel (MenuEvents.SceneToLoad(this.SceneToLoad));
					yield break;
			}
			if (Gracz.Instance.Is3Dmode) {
					TopPanel.Instance.ShowUnlockSlotsDialog (MenuEvents.SceneToLoad (SceneToLoad));
			} else {
					MenuPublicObjects.Instance.SetBonusWinLabel (Strings.NOT_AVAIBLE_NOW);
			}
			yield break;
	}
}
