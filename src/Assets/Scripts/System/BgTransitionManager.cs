/*
 * Runs a transition in two halves of time * 0.5 seconds each, 0.3 s at the default 0.6.
 * transitionObj grows from zero to full x/y scale, onChange listeners run at the midpoint, then it
 * shrinks back and is hidden. isMoving makes StartTransition ignore calls until the second half
 * ends, so the listeners fire once per transition.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class BgTransitionManager : UniqueObject<BgTransitionManager>
{
    public GameObject transitionObj;
    public float time = 0.6f;

    public UnityEvent onChange = new UnityEvent();

    bool isMoving = false;

    protected override void OnAwake()
    {
        transitionObj.SetActive(false);
    }

    public void StartTransition()
    {
        if (isMoving)
        {
            return;
        }
        isMoving = true;

        transitionObj.SetActive(true);
        transitionObj.transform.localScale = new Vector3(0, 0, 1);
        transitionObj.transform.DOScale(new Vector3(1, 1, 1), time * 0.5f).SetEase(Ease.Linear).OnComplete(OnChange);
    }

    void OnChange()
    {
        onChange.Invoke();

        transitionObj.transform.DOScale(new Vector3(0, 0, 1), time * 0.5f).SetEase(Ease.Linear).OnComplete(OnEnd);
    }

    void OnEnd()
    {
        transitionObj.SetActive(false);
        isMoving = false;
    }
}
