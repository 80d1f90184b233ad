/*
 * Binds one debug-menu row: Init stores an action and a caption, and hooks the button's click to
 * OnCLick, which runs the stored action.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

/// <summary>
/// デバッグ機能に使うボタンのビヘイビア
/// </summary>
public class debugFunctionViewObserver : MonoBehaviour
{
    public Text   refDescriptionText;
    public Button refExecuteButton;   //押下すると設定された機能を実行する

    private Action Execute;

    public void Init(string aDescription, Action aExecute)
    {
        this.Execute         = aExecute;

        this.refDescriptionText.text = aDescription;

        this.refExecuteButton.onClick.AddListener( this.OnCLick );
    }

    public void OnCLick()
    {
        this.Execute();
    }
}
