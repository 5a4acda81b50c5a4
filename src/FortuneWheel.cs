/*
 * Spins a prize wheel once per showing and credits the prize. The landing angle is drawn at
 * random, the prize comes from the 30-degree segment it falls in, and the close button appears
 * only after the spin tween ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FortuneWheel : MonoBehaviour
{
    public UIButton closeButton;
    public UIButton fortuneWheel;
    private int[] winTable = new int[] { 750, 1500, 500, 1000, 100, 1500, 75, 2500, 25, 3000, 50, 2000 };

    public void CloseButtonClick()
    {
        GameObject.Destroy(this.gameObject);
    }

    public void FortuneWheelClick()
    {
        StartCoroutine(spin());
        fortuneWheel.isEnabled = false;
    }

    void OnEnable()
    {
        closeButton.gameObject.SetActive(false);
        fortuneWheel.isEnabled = true;
        fortuneWheel.transform.localRotation = Quaternion.AngleAxis(-11, Vector3.forward);
    }

    private IEnumerator spin()
    {
        RandomGenerator gen = new RandomGenerator();
        int angle = gen.GetInt(0, 360);
        int spins = 5;
        bool finished = false;
        // Twelve prizes give 30-degree segments: an angle of 95 gives 95 / 30 = 3 and a prize of
        // 1000. The -11 offset is on both ends of the tween, so the wheel turns five full spins
        // plus the angle.
        int win = winTable[angle / (360 / winTable.Length)];
        TweenRotation tween = fortuneWheel.GetComponent<TweenRotation>();
        tween.ResetToBeginning();
        tween.from = new Vector3(0, 0, -11);
        tween.to = new Vector3(0, 0, angle + 360 * spins - 11);
        tween.onFinished.Add(new EventDelegate(() => { finished = true; }));
        tween.PlayForward();
        while(!finished){
            yield return new WaitForSeconds(Time.deltaTime);
        }
        Gracz.Instance.Balance += win;
        Gracz.Instance.AddPoints(win);
        ConnectionManager.Instance.CommitBonus1(delegate(){ });
        closeButton.gameObject.SetActive(true);
        tween.onFinished.Clear();
    }
}
