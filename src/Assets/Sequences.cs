/*
 * Builds a DOTween sequence on Start that raises and turns the target and then flattens it, while
 * a relative X move spans the whole two-second timeline, and plays it as four yoyo loops.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        //DOTweenのシーケンスを作る
        Sequence sequence = DOTween.Sequence();
        //上昇
        sequence.Append(target.DOMoveY(2, 1));
        //回転もさせる
        sequence.Join (target.DORotate (new Vector3 (0, 135, 0), 1));
        //Y方向に縮める
        sequence.Append (target.DOScaleY (0.2f, 1));
        //余所に行って戻ってくる
        sequence.Insert (0, target.DOMoveX (4, sequence.Duration ()).SetRelative ());
        //4回ループさせる
        sequence.SetLoops (4, LoopType.Yoyo);
    }
}
