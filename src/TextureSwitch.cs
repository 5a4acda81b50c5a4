/*
 * Steps one material's texture through the tekstury array every time seconds, writing it to the
 * property that matches rodzajTekstury, and loops forever while running. The coroutine starts in
 * OnEnable and stops in OnDisable, and startAnim and stopAnim do the same by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TextureSwitch : MonoBehaviour {


    public Texture[] tekstury;
    public enum RodzajTekstury { AlphaSelfIllum,SelfIluminDiffuse,Standard}

    public int NumerMaterialu; 
    public RodzajTekstury rodzajTekstury = RodzajTekstury.SelfIluminDiffuse;

    private MeshRenderer mRenderer;
    private Material[] materials;


    public float time = 0.15f;

	void Start () {
        mRenderer = GetComponent<MeshRenderer>();
        materials = mRenderer.materials;
    }

    IEnumerator animate()
    {
        while (true)
        {
            for (int i = 0; i < tekstury.Length; i++)
            {
                // Waiting before the first write matters: OnEnable runs before Start, so materials
                // is filled in only by the time this first wait ends.
                yield return new WaitForSeconds(time);

                if (rodzajTekstury == RodzajTekstury.SelfIluminDiffuse)
                    materials[NumerMaterialu].SetTexture("_Illum", tekstury[i]);
                if (rodzajTekstury == RodzajTekstury.AlphaSelfIllum)
                    materials[NumerMaterialu].SetTexture("_MainTex", tekstury[i]);
                if (rodzajTekstury == RodzajTekstury.Standard)
                    materials[NumerMaterialu].SetTexture("_EmissionMap", tekstury[i]);
            }
        }
    }

    private void OnEnable()
    {
        StartCoroutine("animate");
    }

    private void OnDisable()
    {
        StopCoroutine("animate");
    }

    public void startAnim() {
        StartCoroutine("animate");
    }

    public void stopAnim() {
        StopCoroutine("animate");
    }
}
