/*
 * Plays the dealer's shuffle or deal animation. Each call clears any pending hide and both effect
 * objects, fires the animator trigger, shows the matching object, and hides it again after a fixed
 * delay.
 */
using System.Collections;
using UnityEngine;

public class Krupierka : MonoBehaviour
{
    public static Krupierka Instance;

    public Animator KrupierkaAnimator;
    public GameObject Tasowanie;
    public GameObject Rozdawanie;

	// Use this for initialization
	void Start ()
	{
	    Instance = this;
        stopAnimations();
	}

    void stopAnimations()
    {
        // Stopping coroutines first keeps an earlier timer from hiding an effect that a newer call
        // has just shown.
        StopAllCoroutines();
        Tasowanie.SetActive(false);
        Rozdawanie.SetActive(false);
    }

    public void Rozdaj()
    {
        stopAnimations();
        KrupierkaAnimator.SetTrigger("Rozdaj");
        Rozdawanie.SetActive(true);
        StartCoroutine(obsluga(2.8f, () => { Rozdawanie.SetActive(false); }));
    }

    public void Tasuj()
    {
        stopAnimations();
        KrupierkaAnimator.SetTrigger("Tasuj");
        Tasowanie.SetActive(true);
        StartCoroutine(obsluga(2.2f, () => { Tasowanie.SetActive(false); }));
    }

    IEnumerator obsluga(float WaitTime, System.Action toDo)
    {
        yield return new WaitForSeconds(WaitTime);
        toDo();
    }
}
