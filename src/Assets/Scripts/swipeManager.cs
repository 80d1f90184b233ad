/*
 * Detects a swipe from the left mouse button, or a primary touch, and returns "right", "left",
 * "up", "down" or "none". CheckSwipe must be called every frame. On the press frame it stores the
 * screen position. On the release frame, if the pointer's world y lies within minY..maxY, it
 * stores the end position and GetDirection classifies the movement. The band check uses world
 * coordinates from Camera.main, while the swipe distances are measured in screen pixels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class swipeManager : UniqueObject<swipeManager> {

	// タッチ開始時の座標
	private	Vector3	touchStartPos;

	// タッチ終了時の座標
	private	Vector3	touchEndPos;

	// スワイプした方向
	string	Direction;

	// タッチした座標とどの方向へスワイプしたときに
	// スクロールさせるかのしきい値
	const	float	swipeThreshold	=	100;
	
	/// <summary>
	/// 管理者が作られたときにコールされます
	/// </summary>
	protected override void OnAwake(){
	}

	public string CheckSwipe( float minY, float maxY ){

		// Direction is reset on each call, so a swipe is reported only on the release frame.
		Direction = "none";

		// カメラを基準としてタッチされた位置座標を取得
		Vector3 mousePoint = Camera.main.ScreenToWorldPoint( Input.mousePosition );

		// タッチを開始した瞬間だけtrue
		if( true == Input.GetKeyDown( KeyCode.Mouse0 ) ){

			// タッチを押した瞬間の座標をメンバー変数に保存
			touchStartPos = new Vector3( Input.mousePosition.x, 
				                         Input.mousePosition.y, 
					                     Input.mousePosition.z );

			//対象エリア外ならスルー
			if( minY > mousePoint.y || maxY < mousePoint.y ) return Direction;
		}

		// マウスのボタンを開放(離した時)した瞬間だけtrue
		if( true == Input.GetKeyUp( KeyCode.Mouse0 ) ){

			//対象エリア外ならスルー
			if( minY > mousePoint.y || maxY < mousePoint.y ) return Direction;

			// マウスのボタンを開放した時の座標をメンバー変数に保存
			touchEndPos = new Vector3( Input.mousePosition.x, 
				Input.mousePosition.y, 
				Input.mousePosition.z );

			// タッチを放した時と始めた時の座標を比べ
			// 一定以上の距離があったらスワイプした方向を求める
			GetDirection();

		}//if

		return Direction;

	}//CheckSwipe

	// タッチを放した時と始めた時の座標を比べている
	// 一定以上の距離があったらスワイプした方向を求める
	private void	GetDirection(){

		// ベクトルを計算し、xとyに差がいくつあるのか比較する
		float distanceX = (touchEndPos.x - touchStartPos.x);
		// Example: start (100,100) and end (250,130) give dx 150 and dy 30, a horizontal move
		// above the threshold of 100, so the result is "right". An end at (160,130) gives dx 60
		// and stays "none". When |dx| equals |dy|, neither branch runs and the result is "none".
		float distanceY = (touchEndPos.y - touchStartPos.y);

		// 横方向のスワイプなら
		if( Mathf.Abs(distanceY) < Mathf.Abs(distanceX) ){

			// 右にスワイプ
			if( swipeThreshold < distanceX ){
				Direction = "right";
			}
			// 左にスワイプ

			if( -swipeThreshold > distanceX ){
				Direction = "left";
			}

		}//if Abs(y) < Abs(x)

		// 縦方向のスワイプなら
		if( Mathf.Abs(distanceX) < Mathf.Abs(distanceY) ){

			// 上にスワイプ
			if( swipeThreshold < distanceY ){
				Direction = "up";
			}
			// 下にスワイプ

			if( -swipeThreshold > distanceY ){
				Direction = "down";
			}

		}//if Abs(x) < Abs(y)

	}//GetDirection

}
