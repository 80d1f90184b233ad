/*
 * Static helpers and extension methods shared across the game: null-tolerant destroy wrappers,
 * easing and Bezier curves on a 0..1 ratio, generic min/max, decimal arithmetic, list searching
 * and queue-style access, and GameObject and RectTransform helpers. Each easing function pairs a
 * 0..1 shape with a wrapper that maps it onto a from/to range. GetWorldRect builds its bounds with
 * FindMin and FindMax.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

public static class Utils
{
    //--------ゲームオブジェクトまわり----------
    /// <summary>
    /// GameObject を安全に破棄する
    /// </summary>
    /// <param name="aDestroyTarget">対象の GameObject</param>
    public static void SafeDestroy(UnityEngine.Object aDestroyTarget)
    {
        // Unity's overloaded comparison also treats an already destroyed object as null.
        if (aDestroyTarget == null)
        {
            return;
        }
        GameObject.Destroy(aDestroyTarget);
        // Only the local parameter is cleared; the caller's variable still holds the reference.
        aDestroyTarget = null;
    }

    public static void SafeDestroyImmediate(UnityEngine.Object aDestroyTarget)
    {
        if (aDestroyTarget == null)
        {
            return;
        }
        GameObject.DestroyImmediate(aDestroyTarget);
        aDestroyTarget = null;
    }

    /// <summary>
    /// フィールド名の取得
    /// </summary>
    /// <typeparam name="T">クラスの型</typeparam>
    /// <param name="e">フィールド名を取得</param>
    /// <returns></returns>
    public static string GetFieldName<T>(Expression<Func<T>> e)
    {
        // The lambda body must be a member access: () => player.hp returns "hp", while any other
        // expression throws InvalidCastException.
        var member = (MemberExpression)e.Body;
        return member.Member.Name;
    }

    //--------数学系----------

    /// <summary>
    /// イーズ　イン関数
    /// </summary>
    /// <param name="aRatio01">割合 0.0<=0<=1.0</param>
    public static float CalcEaseIn01(float aRatio01)
    {
        float c = Mathf.Clamp01(aRatio01);
        // Quadratic: 0.5 gives 0.25, so the motion starts slow.
        return c * c;
    }

    /// <summary>
    /// イーズ　イン関数
    /// </summary>
    /// <param name="aFrom">始点値</param>
    /// <param name="aTo">終点値</param>
    /// <param name="aRatio01">割合 0.0<=0<=1.0</param>
    public static float CalcEaseIn(float aFrom, float aTo, float aRatio01)
    {
        return aFrom + (aTo - aFrom) * CalcEaseIn01(aRatio01);
    }

    /// <summary>
    /// イーズ　アウト関数
    /// 始点値は0、終点値は1とした返却値になる
    /// </summary>
    /// <param name="aRatio01">割合 0.0<=0<=1.0</param>
    public static float CalcEaseOut01(float aRatio01)
    {
        float c = Mathf.Clamp01(aRatio01);
        // Mirror of ease-in: 0.5 gives 0.75, so the motion ends slow.
        return c * (2.0f - c);
    }

    /// <summary>
    /// イーズ　アウト関数
    /// </summary>
    /// <param name="aFrom">始点値</param>
    /// <param name="aTo">終点値</param>
    /// <param name="aRatio01">割合 0.0<=0<=1.0</param>
    public static float CalcEaseOut(float aFrom, float aTo, float aRatio01)
    {
        return aFrom + (aTo - aFrom) * CalcEaseOut01(aRatio01);
    }

    /// <summary>
    /// EaseInOut関数
    /// </summary>
    /// <param name="aFrom">始点値</param>
    /// <param name="aTo">終点値</param>
    /// <param name="aRatio01">割合 0.0<=0<=1.0</param>
    public static float ClacEaseInOut(float aFrom, float aTo, float aRatio01)
    {
        return aFrom + (aTo - aFrom) * CalcEaseInOut01(aRatio01);
    }

    /// <summary>
    /// EaseInOut関数
    /// 始点値は0、終点値は1とした返却値になる
    /// </summary>
    /// <param name="aRatio01">割合 0.0<=0<=1.0</param>
    public static float CalcEaseInOut01(float aRatio01)
    {
        float c = Mathf.Clamp01(aRatio01);

        // Doubling splits the ratio into two halves: below 0.5 it is ease-in scaled by half, above
        // it ease-out shifted up by half. For example, 0.25 gives 0.125, 0.75 gives 0.875, and 1
        // gives 1.
        c *= 2.0f;

        if (c < 1.0f)
        {
            return 0.5f * c * c;
        }
        else
        {
            c -= 1.0f;
            return -0.5f * (c * (c - 2.0f) - 1.0f);
        }
    }

    public static float CalcEaseInOut01_OLD(float aRatio01)
    {
        float c = Mathf.Clamp01(aRatio01);
        // Below 0.5 it applies ease-in to the whole ratio, and from 0.5 on ease-out, without
        // rescaling either half.
        if (c < 0.5f)
        {
            return CalcEaseIn(0.0f, 1.0f, c);
        }
        else
        {
            return CalcEaseOut(0.0f, 1.0f, c);
        }
    }
    /// <summary>
    /// ベジュ―曲線を返却。0.0~1.0のtを引数に渡して、ベジュ―曲線の結果を返す
    /// </summary>
    /// <param name="t">割合 0.0<=0<=1.0</param>
    public static float BezierCurve(float x1,float x2,float x3,float x4,float t)
    {
        // Cubic Bernstein form; t is not clamped. t = 0 gives x1, t = 1 gives x4, and t = 0.5
        // gives (x1 + 3·x2 + 3·x3 + x4) / 8.
        return Mathf.Pow(1-t,3) * x1 + 3 * Mathf.Pow(1-t,2) * t * x2 + 3 * (1 - t) * Mathf.Pow(t,2) * x3 + Mathf.Pow(t,3) * x4; 

    }

    /// <summary>
    /// ベジュ―曲線を返却。0.0~1.0のtを引数に渡して、ベジュ―曲線の結果を返す
    /// </summary>
    /// <param name="p1">座標1</param>
    /// <param name="p2">座標2</param>
    /// <param name="p3">座標3</param>
    /// <param name="p4">座標4</param>
    /// <param name="t">割合 0.0<=0<=1.0</param>
    public static Vector2 BezierCurve(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4,float t)
    {
        // Evaluates x and y independently with the same t.
        return new Vector2(BezierCurve(p1.x,p2.x,p3.x,p4.x,t),BezierCurve(p1.y,p2.y,p3.y,p4.y,t)) ;
    }


    /// <summary>
    /// 引数として渡された２つの値を比較し、大きい方を返す。
    /// </summary>
    /// <typeparam name="Type">比較対象の型</typeparam>
    /// <param name="aLeft">値１</param>
    /// <param name="aRight">値２</param>
    /// <returns></returns>
    public static Type Max<Type>(Type aLeft, Type aRight) where Type : IComparable
    {
        // On a tie aRight is returned; Min below returns aLeft on a tie.
        return 0 < aLeft.CompareTo(aRight) ? aLeft : aRight;
    }

    /// <summary>
    /// 引数として渡された２つの値を比較し、小さい方を返す
    /// </summary>
    /// <typeparam name="Type">比較対象の型</typeparam>
    /// <param name="aLeft">値１</param>
    /// <param name="aRight">値２</param>
    /// <returns></returns>
    public static Type Min<Type>(Type aLeft, Type aRight) where Type : IComparable
    {
        return 0 < aLeft.CompareTo(aRight) ? aRight : aLeft;
    }

    /// <summary>
    /// Vector3の線形補間
    /// </summary>
    /// <returns>The lerp.</returns>
    /// <param name="aFrom">開始位置</param>
    /// <param name="aTo">終了位置</param>
    /// <param name="aRatio">比率</param>
    public static Vector3 Lerp(Vector3 aFrom, Vector3 aTo, float aRatio)
    {
        Vector3 wkRet = Vector3.zero;
        // Mathf.Lerp clamps aRatio to 0..1, so the result never passes either end.
        wkRet.x = Mathf.Lerp(aFrom.x, aTo.x, aRatio);
        wkRet.y = Mathf.Lerp(aFrom.y, aTo.y, aRatio);
        wkRet.z = Mathf.Lerp(aFrom.z, aTo.z, aRatio);
        return wkRet;
    }

    /// <summary>
    /// 二つの整数から除算した結果を小数にする(double用)
    /// </summary>
    /// <returns>The decimal division double.</returns>
    /// <param name="aLeft">Left.</param>
    /// <param name="aRight">Right.</param>
    public static double CalcDecimalDivisionDouble(decimal aLeft, decimal aRight)
    {
        // Dividing as double means a zero divisor gives infinity or NaN instead of throwing.
        return (double)aLeft / (double)aRight;
    }
    /// <summary>
    /// 二つの整数から除算した結果を小数にする
    /// </summary>
    /// <returns>The decimal division.</returns>
    /// <param name="aLeft">Left.</param>
    /// <param name="aRight">Right.</param>
    public static float CalcDecimalDivision(decimal aLeft, decimal aRight)
    {
        return (float)aLeft / (float)aRight;

    }

    /// <summary>
    /// 整数の値の桁数を取得する
    /// </summary>
    /// <returns>桁数　例１５７３は４桁</returns>
    /// <param name="aValue"></param>
    public static int CalcDigitNum(decimal aValue)
    {
        // Zero and negative values count as one digit.
        if(aValue <= 0)
        {
            return 1;
        }

        // Rounds up first, so fractions count by their ceiling: 1573 gives 4, and 12.3 becomes 13
        // and gives 2.
        int wkLength = Decimal.Ceiling(aValue).ToString().Length;
        return wkLength;
    }

    public static decimal Pow(decimal aBase,int aPower)
    {
        decimal pow = 1;
        // Repeated multiplication: Pow(10, 3) is 1000. An aPower of zero or less returns 1, and a
        // result beyond decimal's range throws OverflowException.
        for(int i = 0; i < aPower; i++)
        {
            pow *= aBase;
        }

        return pow;
    }

    /// <summary>
    /// 文字列からDecimalに変換して返却する
    /// </summary>
    /// <returns>The decimal.</returns>
    public static decimal ToDecimal(this string aValue)
    {
        decimal ret = 0;
        // An unparsable string yields 0, since TryParse sets the out value to 0 on failure;
        // parsing uses the current culture.
        Decimal.TryParse(aValue, out ret);
        return ret;
    }

    /// <summary>
    /// 値一致検索
    /// </summary>
    /// <returns>見つかった場合は見つかった方を、見つからない場合はnullを返す</returns>
    /// <param name="aSelf">検索を行うコレクション</param>
    /// <param name="aSelector">検索したいパラメータを指定する</param>
    /// <param name="aId">指定する値</param>
    /// <typeparam name="TSource">返却値の型</typeparam>
    public static TSource FindById<TSource>(this List<TSource> aSelf, Func<TSource, int> aSelector, int aId)
    {
        // List.Find returns default(TSource) when nothing matches, which is null only for
        // reference types; a missing match is logged and then returned.
        var wkRet = aSelf.Find(c => aSelector(c).Equals(aId));

        if (wkRet == null)
        {
           Debug.LogError(aSelf 
                          + " is not found - id:" 
                          + aId);
        }

        return wkRet;
    }

    /// <summary>
    /// すべてのデータを値一致検索
    /// </summary>
    /// <returns>見つかったリスト。見つからない場合はNull</returns>
    /// <param name="aSelf">検索を行うコレクション</param>
    /// <param name="aSelector">検索したいパラメータを指定する</param>
    /// <param name="aId">指定する値</param>
    /// <typeparam name="TSource">返却値の型</typeparam>
    public static List<TSource> FindAllById<TSource>(this List<TSource> aSelf, Func<TSource, int> aSelector, int aId)
    {

        // FindAll returns an empty list when nothing matches.
        var wkRet = aSelf.FindAll(c => aSelector(c).Equals(aId));

        if (wkRet == null)
        {
            Debug.LogError(aSelf
                           + " is not found - id:"
                           + aId);
        }

        return wkRet;
    }

    public static TSource FindMin<TSource, TResult>(this IEnumerable<TSource> aSelf, Func<TSource,TResult> aSelector)
    {
        // Returns the first element whose key equals the minimum. The minimum is recomputed for
        // each element checked, and an empty sequence throws InvalidOperationException.
        return aSelf.First(c => aSelector(c).Equals(aSelf.Min(aSelector)));

    }

    public static TSource FindMax<TSource,TResult>(this IEnumerable<TSource> aSelf, Func<TSource, TResult> aSelector)
    {
        // Same as FindMin, but for the largest key.
        return aSelf.First(c => aSelector(c).Equals(aSelf.Max(aSelector)));

    }

    /// <summary>
    /// リストをシャッフル
    /// </summary>
    /// <returns>ランダムソートされたコレクション</returns>
    /// <param name="aSelf">対象コレクション</param>
    public static List<T> Shuffle<T>(this List<T> aSelf)
    {
        // Sorting by fresh random GUIDs produces a new shuffled list; aSelf itself keeps its
        // order.
        return aSelf.OrderBy(i => Guid.NewGuid()).ToList();
    }

    /// <summary>
    /// IListインタフェース使用
    /// </summary>
    public static T Dequeue<T>(this IList<T> aSelf)
    {
        // Throws ArgumentOutOfRangeException on an empty list; removing index 0 shifts every
        // remaining element.
        var ret = aSelf[0];
        aSelf.RemoveAt(0);
        return ret;
    }

    /// <summary>
    /// IListインタフェース使用
    /// </summary>
    public static void Enqueue<T>(this IList<T> aSelf, T aItem)
    {
        aSelf.Add(aItem);
    }

    /// <summary>
    /// IListインタフェース使用
    /// </summary>
    public static T Peek<T>(this IList<T> aSelf)
    {
        // Returns the same front element that Dequeue would, without removing it.
        return aSelf[0];
    }

    /// <summary>
    /// リストにリストをコピー
    /// </summary>
    /// <returns>コピーされたリストデータ</returns>
    /// <param name="aSelf">対象</param>
    /// <param name="aTemp">コピーされるリスト</param>
    public static List<T> CopyFromTemp<T>(this List<T> aSelf, IEnumerable<T> aTemp)
    {
        // Overwrites in place, appends what does not fit and trims leftovers: [a, b, c] copied
        // from [x] becomes [x], and [a] copied from [x, y] becomes [x, y].
        int index = 0;
        foreach (var i in aTemp)
        {
            if (index < aSelf.Count)
            {
                aSelf[index] = i;
            }
            else
            {
                aSelf.Add(i);
            }
            index++;
        }

        if (index < aSelf.Count)
        {
            aSelf.RemoveRange(index, aSelf.Count - index);
        }
        return aSelf;
    }


    //--------ゲームオブジェクトまわり----------
    public static T RequireComponent<T>(this GameObject aObject) where T : Behaviour
    {
        var ret = aObject.GetComponent<T>();
        if (ret == null)
        {
            // Adds the component only when the object lacks one, so repeated calls return the same
            // instance.
            ret = aObject.AddComponent<T>();
        }

        return ret;
    }

    public static void SetActiveOnce(this GameObject aObject, bool aEnable)
    {
        if (aObject == null)
        {
            return;
        }
        // Compares activeSelf, the object's own flag, so a child of an inactive parent can still
        // be switched.
        if (aObject.activeSelf == aEnable)
        {
            return;
        }
        aObject.SetActive(aEnable);
    }


    /// <summary>
    /// RectTransformの枠を世界座標で返す
    /// </summary>
    /// <param name="aRectTransform">対象のRectTransform</param>
    public static Rect GetWorldRect(this RectTransform aRectTransform)
    {
        var corners = new Vector3[4];
        aRectTransform.GetWorldCorners(corners);

        var cornersList = new List<Vector3>();
        cornersList.AddRange(corners);

        // For a rotated rect, this is the axis-aligned box around its four corners.
        var ret = new Rect()
        {
            xMin = cornersList.FindMin(corner => corner.x).x,
            xMax = cornersList.FindMax(corner => corner.x).x,
            yMin = cornersList.FindMin(corner => corner.y).y,
            yMax = cornersList.FindMax(corner => corner.y).y,
        };

        return ret;
    }
}
