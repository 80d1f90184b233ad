/*
 * Base class for one-per-scene components. The first instance to wake registers itself, and later
 * duplicates destroy only their component. instance falls back to FindObjectOfType when none has
 * registered yet.
 */
using UnityEngine;

/// <summary>
/// ユニークオブジェクトクラス
/// </summary>
/// <typeparam name="T">Tは継承クラスを設定する</typeparam>
public abstract class UniqueObject<T> : MonoBehaviour where T : UniqueObject<T>{
    protected static T _instance;
    protected abstract void OnAwake();
    public static T instance{
        get{
            if(_instance == null){
                _instance = (T)FindObjectOfType(typeof(T));
            }
            return _instance;
        }
    }

    protected void Awake () {
        CheckUniqueObject();
        // Runs on duplicates too, since Destroy takes effect only after Awake returns.
        OnAwake();
    }

    /// <summary>
    /// すでにオブジェクトが所属しているかのチェック
    /// </summary>
    protected bool CheckUniqueObject(){
        if(_instance == null){
            _instance = (T)this;
            return true;
        }else{
            if(instance == this){
                return true;
            }else{
                Destroy(this);
                return false;
            }
        }
    }
}
