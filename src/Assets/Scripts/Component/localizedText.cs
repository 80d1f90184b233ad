/*
 * On Awake, treats each listed Text's current content as a key and replaces it with
 * LocalizeManager's string for that key.
 */
using UnityEngine;
using UnityEngine.UI;

public class localizedText : MonoBehaviour
{
	public Text[] textList = new Text[1] {null};

	private void Awake ()
	{
		for( int i = 0 ; i < textList.Length ; i++ ){
			textList[i].text = UniqueObject<LocalizeManager>.instance.GetString( textList[i].text );
		}
	}
}
