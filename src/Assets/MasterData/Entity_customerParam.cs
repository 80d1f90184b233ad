/*
 * A master data asset of customer rows with names, description, money, rare, baseWeight and an
 * entryMonth array.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_customerParam : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.SerializableAttribute]
	public class Param
	{
		public string name;
		public string workName;
		public string description;
		public int money;
		public int rare;
		public int baseWeight;
		public int[] entryMonth;
	}
}
