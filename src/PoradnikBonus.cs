/*
 * Helper for the Chest, Safe and Wheel bonus tutorials in Poradnik. A Player-tagged collider
 * entering its trigger runs ToRun, and the coroutines switch a tutorial camera or blink outlines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoradnikBonus : MonoBehaviour {
    public List<EventDelegate> ToRun;
    public Camera TutCam;
    public GameObject[] GreenOutline;

    // Use this for initialization
    void Start() {
        // The tutorial camera stays off until Step1 turns it on.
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

    public IEnumerator BlinkGreen(float blinkTime) {
        for (int i = 0; i < 10; ++i) {
            // An even count of ten flips leaves each outline as it started.
            for (int j = 0; j < GreenOutline.Length; ++j) {
                GreenOutline[j].SetActive(!GreenOutline[j].activeSelf);
            }
            yield return new WaitForSeconds(blinkTime);
        }
    }
}
