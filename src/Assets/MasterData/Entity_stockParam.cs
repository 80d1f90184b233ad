/*
 * A master data asset of stock rows: a duration in hours and minutes plus a float rarityBonus.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_stockParam : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.SerializableAttribute]
	public class Param
	{
		public int durationHour;
		public int durationMin;
		public float rarityBonus;
	}
}
