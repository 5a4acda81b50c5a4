/*
 * Tutorial helper that Poradnik uses for the Black Jack, Poker and Bingo rooms. A Player-tagged
 * collider entering its trigger runs ToRun, and the coroutines switch a tutorial camera or blink
 * outlines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoradnikBJRoom : MonoBehaviour {
    public List<EventDelegate> ToRun;
    public Camera TutCam;
    public GameObject[] GreenOutline;

    // Use this for initialization
    void Start() {
        TutCam.gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag.Equals("Player")) {
            EventDelegate.Execute(ToRun);
        }
    }

    public IEnumerator Step1() {
        TutCam.gameObject.SetActive(true);
        yield return new WaitForSeconds(Time.deltaTime);
    }

    public IEnumerator Step2() {
        TutCam.gameObject.SetActive(false);
        yield return new WaitForSeconds(Time.deltaTime);
    }

    /// <summary>
    /// Ten flips return every outline to its starting state, which takes five seconds at a
    /// blinkTime of 0.5.
    /// </summary>
    public IEnumerator BlinkGreen(float blinkTime) {
        for (int i = 0; i < 10; ++i) {
            for (int j = 0; j < GreenOutline.Length; ++j) {
                GreenOutline[j].SetActive(!GreenOutline[j].activeSelf);
            }
            yield return new WaitForSeconds(blinkTime);
        }
    }
}
