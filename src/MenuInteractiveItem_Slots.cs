/*
 * Slot machine entry in the menu whose outline shows whether its slots game is unlocked for the
 * player: green when unlocked, red when not. Enabling caches the renderers, hooks a recheck to the
 * player's unlock and level change events and checks once; disabling unhooks unless the game is
 * quitting. When the hold completes, an unlocked machine sets which slots to load and opens the
 * loader, and a locked one shows the not-available dialog.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MenuInteractiveItem_Slots : MenuInteractiveItem
{
    public MenuEvents.EventName SceneToLoad;

    private Material mMaterial;
    private Color orgColor;
    private Color orgColorOutline;
    private bool isUnlocked;
    private MeshRenderer mOutline;

    // Use this for initialization
    void OnEnable()
    {
        mMaterial = gameObject.GetComponent<MeshRenderer>().materials[0];
        mOutline = transform.FindChild("outline").GetComponent<MeshRenderer>();
        orgColor = mMaterial.GetColor("_Color");


        if(Singleton<Gracz>.Instance != null)
        {
            Singleton<Gracz>.Instance.OnSlotsUnlockedChange += this.OnSlotsUnlockedChange;
            Singleton<Gracz>.Instance.OnLevelChange += this.OnSlotsUnlockedChange;
        }

        CheckAvailability();
    }

    void OnDisable()
    {
        if (!Game.Quitting && Singleton<Gracz>.Instance != null)
        {
            Singleton<Gracz>.Instance.OnSlotsUnlockedChange -= this.OnSlotsUnlockedChange;
            Singleton<Gracz>.Instance.OnLevelChange -= this.OnSlotsUnlockedChange;
        }
    }

    private void CheckAvailability()
    {
        // Outside MENU_SCENE the state is left as it is; isUnlocked starts false, so nextStep then
        // shows the dialog.
        if (SceneManager.GetActiveScene().name.Equals(Settings.MENU_SCENE))
        {
            if (Singleton<Gracz>.Instance.checkSlotsUnlocked(MenuEvents.SceneToLoad(SceneToLoad)))
            {
                MakeAvaible();
            }
            else
            {
                MakeUnAvaible();
            }
        }
    }

    void MakeAvaible()
    {
        isUnlocked = true;
        try
        {
            // Renderer.material gives this renderer its own instance, so only this outline
            // changes; a destroyed outline throws MissingReferenceException, which is swallowed
            // after isUnlocked is already set.
            mOutline.material.SetColor("_OutlineColor", Color.green);
        }
        catch (MissingReferenceException)
        {
        }
    }

    void MakeUnAvaible()
    {
        isUnlocked = false;
        Color outlineUnLockColor = Color.gray;
        ColorUtility.TryParseHtmlString("#333333", out outlineUnLockColor);

        try
        {
            mOutline.material.SetColor("_OutlineColor", Color.red);
        }
        catch (MissingReferenceException)
        {
        }
    }

    /// <summary>
    /// Handles both events; sender and args are ignored and the state is simply recomputed.
    /// </summary>
    void OnSlotsUnlockedChange(object sender, EventArgs e)
    {
        CheckAvailability();
    }

    public override IEnumerator nextStep()
    {
        if (isUnlocked)
        {
            GameAnalitics.CurrentMode = Singleton<Gracz>.Instance.Is3Dmode ? GameAnalitics.GameMode.Backpack3D : GameAnalitics.GameMode.FlyingMagicCarpet;

            Settings.CurrentSlotsToLoad = MenuEvents.SceneToLoad(SceneToLoad);
            Singleton<Gracz>.Instance.SceneToLoad = Settings.SCENE_SLOTS;
            SceneManager.LoadScene(Settings.SCENE_LOADER);
            yield return null;
        }
        else
        {
            DialogWindowManager.Instance.SlotsNotAvailable(MenuEvents.SceneToLoad(SceneToLoad));
            yield return null;
        }
    }
}
