/*
 * A master data asset of facility rows with cost, type, a needed facility and level, and
 * AddCustomerMax.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_facilityParam : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.SerializableAttribute]
	public class Param
	{
		public string name;
		public int cost;
		public string description;
		public string type;
		public int needFacility;
		public int needFacilityLevel;
		public int AddCustomerMax;
	}
}
