/*
 * Holds the selected strategy ID and reads its rows from the strategyParam master data. The
 * revenue rate and customer weight bonus depend on the current month or season from seasonManager.
 * Only the ID is saved through PlayerPrefs.
 */
using UnityEngine;

public class strategyManager : UniqueObject<strategyManager>
{
	public int strategyID;
	Entity_strategyParam strategyParamList;
	
	protected override void	OnAwake()
	{
		strategyParamList = Resources.Load("MasterData/strategyParam") as Entity_strategyParam;
	}

	public void StartStrategy(int id) {
		if(id == strategyID) return;

		strategyID = id;
	}

	public int GetMax() {
	  return strategyParamList.param.Count;
	}

	public string GetName(int index) {
	  return strategyParamList.param[index].name;
	}

	public int GetCost(int index) {
	  return strategyParamList.param[index].cost;
	}

	public string GetDescription(int index) {
	  return strategyParamList.param[index].description;
	}

	public int GetRevenueRate() {
	  // The rate is picked by seasonManager's month from the selected strategy's monthRevenueRate
	  // row.
	  return strategyParamList.param[strategyID].monthRevenueRate[UniqueObject<seasonManager>.instance.month];
	}

	/// <summary>
	/// Returns 0 for rarity 1 or lower, and otherwise the bonus only when the strategy's season
	/// matches the current season.
	/// </summary>
	public int GetCustomerAddWeight(int customerID) {
		//客レアリティがDJは対象なし
		if(UniqueObject<customerManager>.instance.GetRarity(customerID) <= 1) return 0;

		//戦略が選択されている季節がゲームの季節と同じなら対象になります
		if((int)UniqueObject<seasonManager>.instance.GetSeason() == strategyParamList.param[strategyID].seasonID) {
		  return strategyParamList.param[strategyID].customerAddWeight;
        }

      	return 0;
	}


    /// <summary>
    /// Unlike the methods above, this checks the given id rather than the selected strategy.
    /// </summary>
    public bool isRecommend(int id) {
      if((int)UniqueObject<seasonManager>.instance.GetSeason() == strategyParamList.param[id].seasonID) {
        return true;
      }

      return false;
	}

	public void Save()
	{
		PlayerPrefs.SetInt("strategyID", strategyID);
	}
	
	public void Load()
	{
		if (PlayerPrefs.HasKey("strategyID"))
		{
			strategyID = PlayerPrefs.GetInt("strategyID");
		}
	}
	
}
