/*
 * Base behaviour for menu objects activated by holding the pointer on them. In 3D mode a press
 * starts loading and a release stops it; otherwise entering starts it and leaving stops it.
 * Starting runs LoadItem, which fills the shared MenuLoadingBar over LOAD_WAIT_TIME and then
 * starts nextStep, the hook subclasses override to act. pointerOnObject is the flag StopLoading
 * clears so the fill loop quits early.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class MenuInteractiveItem : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    private bool pointerOnObject;

    private bool checkDistance(PointerEventData eventData)
    {
        // True when the hit lies beyond RAYCAST_MAX_DISTANCE, so down and enter events on far
        // objects are ignored; up and exit never check it, so stopping always runs.
        return eventData.pointerCurrentRaycast.distance > Settings.RAYCAST_MAX_DISTANCE ? true : false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (checkDistance(eventData))
            return;

        if (Singleton<Gracz>.Instance.Is3Dmode)
            StartLoading();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (checkDistance(eventData))
            return;

        if (!Singleton<Gracz>.Instance.Is3Dmode)
            StartLoading();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (Singleton<Gracz>.Instance.Is3Dmode)
            StopLoading();

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!Singleton<Gracz>.Instance.Is3Dmode)
            StopLoading();
    }

    public virtual void StartLoading()
    {
        pointerOnObject = true;
        StartCoroutine("LoadItem");
    }

    public virtual void StopLoading()
    {
        pointerOnObject = false;
        StopCoroutine("LoadItem");
        MenuLoadingBar.Instance.ToggleProgress(false);
    }

    public IEnumerator LoadItem()
    {
        yield return new WaitForSeconds(0.1f);
        yield return StartCoroutine(WaitForLoad());

        StartCoroutine(nextStep());
    }

    public virtual IEnumerator nextStep()
    {
        Debug.Log("Next Step");
        yield return new WaitForSeconds(Time.deltaTime);
    }

    public IEnumerator WaitForLoad()
    {
        MenuLoadingBar.Instance.ToggleProgress(true);
        float nowTime = 0;
        bool complete = false;
        while (nowTime < Settings.LOAD_WAIT_TIME)
        {
            if (!pointerOnObject)
                yield break;
            float deltaT = Time.deltaTime;
            nowTime += deltaT;

            // Fill fraction of the wait: with a LOAD_WAIT_TIME of 2, 0.5 s elapsed gives a fill of
            // 0.25.
            float percent = nowTime * 1f;
            percent /= Settings.LOAD_WAIT_TIME;

            MenuLoadingBar.Instance.LoadingBarSprite.fillAmount = percent;

            yield return new WaitForSeconds(deltaT);
        }

        MenuLoadingBar.Instance.ToggleProgress(false);
    }
}
