/*
 * Scrolls the main texture offset of every material on this object's renderer around the four
 * corners of a rectangle, pausing at each corner, in an endless coroutine. Awake sets up the
 * corners and the material array, OnEnable starts the loop and OnDisable stops it, so the
 * scrolling runs only while the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TelebimSwitch : MonoBehaviour {

    /// <summary>
    /// Corners and materials are set in Awake, so they are ready when OnEnable starts the
    /// coroutine.
    /// </summary>
    private MeshRenderer mRenderer;
    private Material[] materials;
    private Vector2 topLeft, topRight, bottomRight, bottomLeft;

    // Use this for initialization
    void Awake () {
        topLeft = new Vector2(1f, 0.5f);
        topRight = new Vector2(1.5f, 0.5f);
        bottomRight = new Vector2(1.5f, 0f);
        bottomLeft = new Vector2(1f, 0f);

        mRenderer = GetComponent<MeshRenderer>();
        // Renderer.materials returns this renderer's own material instances, so offset changes
        // don't touch the shared assets.
        materials = mRenderer.materials;
    }

    private void OnEnable()
    {
        // The coroutine is started by name because StopCoroutine with a string only stops
        // coroutines that were started that way.
        StartCoroutine("animate");
    }

    private void OnDisable()
    {
        StopCoroutine("animate");
    }

    IEnumerator animate()
    {
        // The offset persists across laps. With steps of 0.01, each 0.5-wide edge, such as x going
        // from 1.0 to 1.5, takes about 50 steps.
        Vector2 offset = topLeft;
        float moveOffset = 0.01f;
        float waitTimeBetween = 3f;
        while (true)
        {
            // WaitForSeconds uses scaled time, so the scroll halts while timeScale is 0, and each
            // step waits at least one frame.
            float waitTime = Time.fixedDeltaTime * 0.25f;


            while (offset.x < topRight.x)
            {
                offset.x += moveOffset;
                foreach (var mat in materials)
                {
                    mat.SetTextureOffset("_MainTex", offset);
                }

                yield return new WaitForSeconds(waitTime);
            }

            yield return new WaitForSeconds(waitTimeBetween);

            while (offset.y > bottomRight.y)
            {
                offset.y -= moveOffset;
                foreach (var mat in materials)
                {
                    mat.SetTextureOffset("_MainTex", offset);
                }

                yield return new WaitForSeconds(waitTime);
            }

            yield return new WaitForSeconds(waitTimeBetween);

            while (offset.x > bottomLeft.x)
            {
                offset.x -= moveOffset;
                foreach (var mat in materials)
                {
                    mat.SetTextureOffset("_MainTex", offset);
                }

                yield return new WaitForSeconds(waitTime);

            }

            yield return new WaitForSeconds(waitTimeBetween);

            while (offset.y < topLeft.y)
            {
                offset.y += moveOffset;
                foreach (var mat in materials)
                {
                    mat.SetTextureOffset("_MainTex", offset);
                }

                yield return new WaitForSeconds(waitTime);
            }

            yield return new WaitForSeconds(waitTimeBetween);


        }


    }
}
