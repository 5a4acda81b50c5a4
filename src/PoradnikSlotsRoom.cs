/*
 * Runs a tutorial sequence when an object tagged Player enters this trigger, by executing the
 * ToRun delegate list. The Step coroutines show the tutorial camera, play its animation for two
 * seconds and hide it again. The Blink coroutines flash the green or red outlines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoradnikSlotsRoom : MonoBehaviour {

    public List<EventDelegate> ToRun;
    public GameObject[] GreenOutline;
    public GameObject[] RedOutline;
    public Camera TutCam;
    
    private void Start()
    {
        TutCam.gameObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            EventDelegate.Execute(this.ToRun);
        }
    }

    public IEnumerator Step1()
    {
        TutCam.gameObject.SetActive(true);
        // Waits for about one frame's length so the camera is active before the next step.
        yield return new WaitForSeconds(Time.deltaTime);
    }

    public IEnumerator Step2()
    {
        TutCam.GetComponent<Animator>().SetTrigger("Anim");
        yield return new WaitForSeconds(2.0f);
    }

    public IEnumerator Step3()
    {
        TutCam.gameObject.SetActive(false);
        yield return new WaitForSeconds(Time.deltaTime);
    }

    public IEnumerator BlinkGreen(float blinkTime)
    {
        // Ten toggles flip each outline an even number of times, so the outlines end as they
        // began; with blinkTime 0.2 the blink lasts two seconds.
        for (int i = 0; i < 10; i++)
        {
            for(int j = 0; j < GreenOutline.Length; j++)
            {
                GreenOutline[j].SetActive(!GreenOutline[j].activeSelf);
            }
            yield return new WaitForSeconds(blinkTime);
        }
    }

    public IEnumerator BlinkRed(float blinkTime)
    {
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < RedOutline.Length; j++)
            {
                RedOutline[j].SetActive(!RedOutline[j].activeSelf);
            }
            yield return new WaitForSeconds(blinkTime);
        }
    }
}
