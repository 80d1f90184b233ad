/*
 * Builds one key-to-string dictionary per language from the imported sheet data on first use, then
 * answers lookups for the language chosen in the settings object. The first row of the first sheet
 * holds language entries in pairs, so the language count is half its length and entry 2i names
 * language i. The other rows give an ID and a value at each even position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 指定されたキーに対応するローカライズ文字列を返す
/// </summary>
public class LocalizeManager : UniqueObject<LocalizeManager>
{
	[SerializeField] private localizeSetting localizeSettingObj ;

	public Entity_LocalizeText localizeTextData;	//リソースから受け取ったローカライズテキスト

	public Dictionary< string , string >[] textDictionary;

	private int languageID = -1 ;

	private bool		isInitialized;

	protected override void OnAwake()
	{
		Init();
	}


	private void Init()
	{
		if( isInitialized ){ return ; }

		// Example: a header Language array of length 6 gives 3 dictionaries, named by entries 0, 2
		// and 4.
		textDictionary = new Dictionary<string,string>[ localizeTextData.sheets[0].list[0].Language.Length/2 ];
		for( int i = 0 ; i < localizeTextData.sheets[0].list[0].Language.Length/2 ; i++ ){
			if( localizeTextData.sheets[0].list[0].Language[i*2] == localizeSettingObj.currentLanguage ){
				languageID = i;
			}
			textDictionary[i] = new Dictionary<string,string>();
		}

		int num = 0 ;
		for( int i = 0 ; i < localizeTextData.sheets.Count ; i++ ){
			for( int n = 0 ; n < localizeTextData.sheets[0].list[0].Language.Length/2 ; n++ ){
				// m starts at 1 to skip each sheet's header row. Rows with a null ID are ignored,
				// and a repeated ID makes Dictionary.Add throw.
				for( int m = 1 ; m < localizeTextData.sheets[i].list.Count ; m++ ){
					if( localizeTextData.sheets[i].list[m].ID != null ){
						Debug.Log( num.ToString() + " : " + localizeTextData.sheets[i].list[m].ID + " value : " + localizeTextData.sheets[i].list[m].Language[n*2] );
						textDictionary[n].Add( localizeTextData.sheets[i].list[m].ID, localizeTextData.sheets[i].list[m].Language[n*2] );

					}
				}
			}
		}

		if( Debug.isDebugBuild && languageID == -1 ){
			Debug.Log( "currentLanguageに指定されている言語がlocalizeTextに存在しません！" );
			Debug.Break();
		}
		isInitialized = true;
	}

	public string GetString( string key )
	{
		try{
			if( !isInitialized ){ Init(); }
			// languageID stays -1 when the setting matches no header name, so indexing throws. A
			// missing key throws KeyNotFoundException outside debug builds. The catch logs the
			// error and rethrows.
			int num = textDictionary[languageID].Count;

			if( Debug.isDebugBuild && !textDictionary[languageID].ContainsKey( key ) ){
				Debug.Log( "localizeTextに [" + key + "] が存在しません！" );
				Debug.Break();
			}
			Debug.Log( textDictionary[languageID][key] );
			return textDictionary[languageID][key];
		}
		catch( Exception e ) {
			Debug.LogError( "------------------ e = " + e ) ;
			throw;
		}
	}
}
