/*
 * Loads the named float constants from the "MasterData/constantParam" resource into
 * constDictionary and answers lookups by key. Loading happens once, on Awake or on the first
 * lookup if Awake has not run yet. The isInitialized flag keeps init from adding the same entries
 * a second time, which matters because Dictionary.Add throws on a key that is already present.
 */
using UnityEngine;
using System.Collections.Generic;

public class constantParam : UniqueObject<constantParam> {

	//******************************************
	// 定数テーブル
	public Dictionary<string, float> constDictionary = new Dictionary<string,float>();

	//******************************************
	// テーブル初期化フラグ
	bool isInitialized = false;

	/** 管理者が作られたときにコールされます */
	protected override void OnAwake(){

		// 初期化する
		init();

	}//OnAwake

	/// <summary>
	/// テーブルから情報を取得
	/// </summary>
	public float GetValue( string key ){


		// 初期化されてなかったら初期化（まあ普通あり得ないけど）
		if( isInitialized == false ){
			// A duplicate name inside the resource list also makes Add throw, leaving the flag
			// false.
			init();
		}//if


		//-----------------------------
		// デバッグビルドならエラー検知
		if( Debug.isDebugBuild == true && constDictionary.ContainsKey( key ) == false ){

			if( Debug.isDebugBuild == true ){
				UniqueObject<debugManager>.instance.DispError( "定数テーブルにキーがありません！" , key, true );
			}//if
			return 0;

		}//if

		// In a non-debug build a missing key is not checked above, so this indexer throws
		// KeyNotFoundException.
		return constDictionary[key];

	}//GetValue

	public int GetIntValue( string key ){
		// The cast truncates toward zero: 2.9 gives 2, -2.9 gives -2.
		return (int)GetValue( key );
	}

	/// <summary>
	/// 定数テーブルの初期化処理
	/// </summary>
	private void init(){

		// 初期化済みならスルー
		if( isInitialized == true ){
			return;
		}//if

		//-----------------------------
		// リソース フォルダからロード
		Entity_constantParam entity = Resources.Load("MasterData/constantParam") as Entity_constantParam;

		//-----------------------------
		// Entityで保持しているリスト分
		for( int i=0; i<entity.param.Count; i++ ){

			//-------------------------
			// キーと値でDictionaryに登録
			constDictionary.Add( entity.param[i].name, entity.param[i].value );

		}//for

		isInitialized = true;


	}//init

}
