/*
 * A master data asset of gacha rows with name, description, rare, weight, group and month array.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_gachaParam : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.SerializableAttribute]
	public class Param
	{
		public string name;
		public string description;
		public int rare;
		public int weight;
		public int group;
		public int[] month;
	}
}
