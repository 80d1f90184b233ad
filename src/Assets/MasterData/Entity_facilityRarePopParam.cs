/*
 * A master data asset whose rows each hold one weightRate integer array.
 */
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
