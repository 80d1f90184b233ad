/*
 * A master data asset holding a list of named float constants.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_constantParam : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.SerializableAttribute]
	public class Param
	{
		public string name;
		public float value;
	}
}
