/*
 * Animates one spawned coin image and then retires it. On its first Update it spins about Y while
 * making three random hops, each lower than the last. It then flies along a curved path to the
 * object named by goalObjectName, shrinking as it goes. On arrival it fires finish, leaves
 * coinManager's list, grows, fades out and destroys itself. ForceFinish skips all of this, and the
 * isForceFinish flag stops finish from firing a second time. AddCoin, AddKareCoin and AddGachaCoin
 * are no-argument public methods that forward to GameManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class CoinMove : MonoBehaviour
{
    public Image image;
    public string goalObjectName;
    private GameObject goalObject;
    public UnityEvent finish;
    private bool isForceFinish;

    /// <summary>
    /// Radius, in the same units as transform positions, of the random offsets used for the two
    /// inner path waypoints.
    /// </summary>
    private static readonly float _bezierControllDistance = 250f;

    /// <summary>
    /// Path waypoints in order: start, a random point near the start, a random point near the goal,
    /// a jittered point near the goal, and the goal itself. They are filled when the third hop
    /// ends.
    /// </summary>
    private Vector3[] _bezierControllPos = new Vector3[5]
    {
        Vector3.zero,
        Vector3.zero,
        Vector3.zero,
        Vector3.zero,
        Vector3.zero,
    };

    private void Start() { }

    /// <summary>
    /// Picks a random angle and offsets aBasePos by 250 along it in the XY plane, leaving Z
    /// unchanged; for example, theta = π/2 returns aBasePos + (0, 250, 0).
    /// </summary>
    public Vector3 CalcBezierControllPos(Vector3 aBasePos)
    {
        var theta = UnityEngine.Random.Range(Mathf.PI * 0, Mathf.PI * 2);
        var pos = new Vector3(
            _bezierControllDistance * Mathf.Cos(theta),
            _bezierControllDistance * Mathf.Sin(theta),
            0);
        return aBasePos + pos;
    }

    bool isInitialized;
    /// <summary>
    /// Init runs on the first frame rather than in Start, and isInitialized stops the tweens from
    /// being restarted every frame.
    /// </summary>
    private void Update()
    {
        if (!isInitialized)
            Init();
    }

    private void Init()
    {
        // goalObjectName must name an active scene object by the first frame, because the result
        // of Find is dereferenced without a check.
        goalObject = GameObject.Find(goalObjectName).gameObject;
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);

        // The first hop lands 20 to 50 units left or right at random and 10 units lower.
        float randomPos = UnityEngine.Random.Range(20f, 50f);
        if (UnityEngine.Random.Range(0f, 100f) < 50f)
        {
            randomPos *= -1f;
        }
        float randomTime = UnityEngine.Random.Range(0.2f, 0.5f);
        int jumpPower = UnityEngine.Random.Range(80, 200);
        // The spin takes 0.4 s per turn for 100 loops, about 40 s in total, and is killed once the
        // hops end.
        Tween tw = transform.DOLocalRotate(new Vector3(0, 360, 0), 0.4f, RotateMode.FastBeyond360).SetLoops(100).SetEase(Ease.Linear);

        transform.DOJump(transform.position + new Vector3(randomPos, -10, 0), jumpPower, 1, randomTime).SetEase(Ease.Linear).OnComplete(new TweenCallback(delegate ()
        {
            // Each hop reaches 80% of the previous height, truncated to an int; for example 150
            // becomes 120, then 96.
            jumpPower = (int)(jumpPower * 0.8f);
            float randomPos2 = UnityEngine.Random.Range(20f, 50f);
            if (UnityEngine.Random.Range(0f, 100f) < 50f)
            {
                randomPos2 *= -1f;
            }
            transform.DOJump(transform.position + new Vector3(randomPos + randomPos2, -20, 0), jumpPower, 1, randomTime + 0.1f).SetEase(Ease.Linear).OnComplete(new TweenCallback(delegate ()
            {
                jumpPower = (int)(jumpPower * 0.8f);
                // The third hop adds another random ±50 horizontally and lasts randomTime + 0.2 s.
                transform.DOJump(transform.position + new Vector3((randomPos + randomPos2) + UnityEngine.Random.Range(-50f, 50f), -20, 0), jumpPower, 1, randomTime + 0.2f).SetEase(Ease.Linear).OnComplete(new TweenCallback(delegate ()
                {
                    tw.Kill();
                    transform.rotation = Quaternion.identity;
                    _bezierControllPos[0] = transform.position;
                    _bezierControllPos[1] = CalcBezierControllPos(transform.position);
                    // The goal position is read once here, so the flight does not follow a goal
                    // that moves afterwards.
                    _bezierControllPos[2] = CalcBezierControllPos(goalObject.gameObject.transform.position);
                    _bezierControllPos[3] = goalObject.gameObject.transform.position + new Vector3(UnityEngine.Random.Range(-100f, 100f), UnityEngine.Random.Range(-100f, 100f), 0);
                    _bezierControllPos[4] = goalObject.gameObject.transform.position;

                    transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1f).SetEase(Ease.InBack);
                    // Curves through all five waypoints in 1 s, and InCubic makes the coin start
                    // slowly and accelerate into the goal.
                    transform.DOPath(_bezierControllPos, 1f, PathType.CatmullRom, PathMode.Ignore, 10)
                        .SetEase(Ease.InCubic)
                        .OnComplete(() =>
                        {
                            // When ForceFinish has already invoked finish, this skips a second
                            // invocation.
                            if (isForceFinish == false)
                            {
                                finish.Invoke();
                            }
                            UniqueObject<coinManager>.instance.Remove(this.gameObject);
                            transform.DOScale(new Vector3(2f, 2f, 2f), 0.5f).SetEase(Ease.Linear);
                            // Fades the image alpha to 0 over 0.5 s while the object scales to 2x,
                            // then destroys it.
                            DOTween.ToAlpha(() => image.color, color => image.color = color, 0, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                Destroy(this.gameObject);
                            });
                        });
                }));
            }));
        }));

        isInitialized = true;
    }

    public void AddCoin()
    {
        UniqueObject<GameManager>.instance.AddMoneyFromCoin();
    }

    public void AddKareCoin()
    {
        UniqueObject<GameManager>.instance.AddMoneyFromKareCoin();
    }

    public void AddGachaCoin()
    {
        UniqueObject<GameManager>.instance.AddGachaCoin(1);
    }

    public void ForceFinish()
    {
        // The flag is set before the object is destroyed so that any pending path completion
        // cannot invoke finish again.
        isForceFinish = true;
        finish.Invoke();
        DestroyObject(this.gameObject);
    }
}
