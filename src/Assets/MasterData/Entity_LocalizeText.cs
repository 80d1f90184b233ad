/*
 * Holds localized text as sheets of rows; each row is an ID plus a Language string array.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_LocalizeText : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet>();

	[System.SerializableAttribute]
	public class Sheet
	{
		public List<Param> list = new List<Param>();
	}

	[System.SerializableAttribute]
	public class Param
	{
		public string ID;
		public string[] Language;
	}
}
