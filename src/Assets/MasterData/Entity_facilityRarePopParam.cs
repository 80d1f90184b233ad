// Master data (Excel-importer asset); its data is Resources/MasterData/facilityRarePopParam.json.
using UnityEngine;
using System.Collections.Generic;

public class Entity_facilityRarePopParam : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.SerializableAttribute]
	public class Param
	{
		public int[] weightRate;
	}
}
