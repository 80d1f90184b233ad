/*
 * A master data asset of work rows: ID, isEntryFirst, type, target, reward type and value, count,
 * description and baseWorkID.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_workParam : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.SerializableAttribute]
	public class Param
	{
		public int ID;
		public bool isEntryFirst;
		public string type;
		public int target;
		public string rewardType;
		public int rewardValue;
		public int count;
		public string description;
		public int baseWorkID;
	}
}
