/*
 * A master data asset of goods rows with name, description and a fromCustomer flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_goodsParam : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.SerializableAttribute]
	public class Param
	{
		public string name;
		public string description;
		public bool fromCustomer;
	}
}
