/*
 * Keeps the NumbersBarController on the same object fed with random bingo numbers while the object
 * is enabled: five are added at once, then one every two seconds, and disabling stops the feed and
 * cleans up the bar.
 */
using UnityEngine;
using System.Collections;

public class MenuBingoNumbersAnimation : MonoBehaviour
{
    private NumbersBarController mBarController;
    private RandomGenerator mRandom;
    private bool isStarted;
    private int number = 1;
    // Use this for initialization
    void OnEnable()
    {
        mBarController = gameObject.GetComponent<NumbersBarController>();
        mRandom = new RandomGenerator();

        isStarted = true;
        // Started by name so the StopCoroutine call with the same name in OnDisable can stop it.
        StartCoroutine("numberRandomize");
    }

    void OnDisable()
    {
        isStarted = false;
        StopCoroutine("numberRandomize");
        mBarController.CleanUp();
    }



    IEnumerator numberRandomize()
    {
        for (int i = 0; i < 5; ++i)
        {
            number = mRandom.GetInt(1, 80);
            mBarController.AddNumber(number);
        }

        while (isStarted)
        {
            yield return new WaitForSeconds(2f);
            number = mRandom.GetInt(1, 80);
            mBarController.AddNumber(number);
        }
    }
}
