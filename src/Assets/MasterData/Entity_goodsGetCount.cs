/*
 * A master data asset whose rows each hold a single COUNT integer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_goodsGetCount : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.SerializableAttribute]
	public class Param
	{
		public int COUNT;
	}
}
