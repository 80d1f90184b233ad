/*
 * A master data asset of strategy rows with cost, description, monthRevenueRate array, seasonID
 * and customerAddWeight.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_strategyParam : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.SerializableAttribute]
	public class Param
	{
		public string name;
		public int cost;
		public string description;
		public int[] monthRevenueRate;
		public int seasonID;
		public int customerAddWeight;
	}
}
