/*
 * Bar tutorial helper. A Player-tagged collider entering its trigger runs ToRun, and Poradnik
 * yields on these coroutines to show the bar camera and blink the drinks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoradnikBar : MonoBehaviour {
    public List<EventDelegate> ToRun;
    public Camera TutCam;
    public GameObject Drinki;

    // Use this for initialization
    void Start() {
        TutCam.gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag.Equals("Player")) {
            EventDelegate.Execute(ToRun);
        }
    }

    public IEnumerator EnableCam() {
        TutCam.gameObject.SetActive(true);
        yield return new WaitForSeconds(Time.deltaTime);
    }

    public IEnumerator DisableCam() {
        TutCam.gameObject.SetActive(false);
        yield return new WaitForSeconds(Time.deltaTime);
    }

    /// <summary>
    /// Ten flips return Drinki to its starting state before the caller resumes.
    /// </summary>
    public IEnumerator BlinkDrinki(float blinkTime) {
        for (int i = 0; i < 10; ++i) {
            Drinki.SetActive(!Drinki.activeSelf);
            yield return new WaitForSeconds(blinkTime);
        }
    }
}
