// Master data (Excel-importer asset, one list per sheet); its data is Resources/MasterData/LocalizeText.json.
using UnityEngine;
using System.Collections.Generic;

public class Entity_LocalizeText : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet>();

	[System.SerializableAttribute]
	public class Sheet
	{
		public string name = string.Empty;
		public List<Param> list = new List<Param>();
	}

	[System.SerializableAttribute]
	public class Param
	{
		public string ID;
		public string[] Language;
	}
}
