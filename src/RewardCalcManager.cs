/*
 * Computes end-of-race rewards into its public fields: CalcReward fills coinNum, then sets up to
 * two drop item ids, where -1 means no item, from GlobalData.starNum and the selected level's
 * drops list.
 */
using UnityEngine;

public class RewardCalcManager {
	public int coinNum;
	public int dropItem1 = -1;
	public int dropItem2 = -1;

	public void CalcReward()
	{
		coinNum = GetRewardCoin();
		if(PlayerData.HasBuyDouble){
			coinNum *= 2;
		}

		GetRewardDropout();
	}

	int GetRewardCoin()
	{
		int n = Singleton<GameData>.Instance.GetLevelReward(GlobalData.starNum);

		// In coin races the first record earns 5 coins per ext when it is the user; for example a
		// base of 100 with ext 4 gives 120, which HasBuyDouble raises to 240.
		if(GlobalData.gameType == GameType.Coin){
			RacingResultData[] record = GameManager.Instance.GetRecord();
			if(record[0].isUser){
				n +=record[0].ext * 5;
			}
		}

		return n;
	}

	void GetRewardDropout()
	{
		// One star or fewer clears both slots, two stars fill at most dropItem1, and three or more
		// go to GetProp3Star.
		if(GlobalData.starNum <= 1){
			dropItem2 = dropItem1 = -1;
		}else if(GlobalData.starNum == 2){
			GetProp2Star();
		}else{
			GetProp3Star();
		}
	}

	void GetProp2Star()
	{
		dropItem2 = -1;

		int[] drops = Singleton<GameData>.Instance.levelDatas [GlobalData.SelectedLevel].drops;

		// The upper bound is exclusive, so the extra value drops.Length means no drop: with 3
		// drops, each item and no drop each have a 1 in 4 chance, and an empty list always gives
		// no drop.
		int rand = Random.Range (0, drops.Length + 1);
		if (rand == drops.Length) {
			dropItem1 = -1;
		} else {
			dropItem1 = drops[rand];
		}
	}

	void GetProp3Star()
	{
		int[] drops = Singleton<GameData>.Instance.levelDatas [GlobalData.SelectedLevel].drops;
		// Range(1, 3) on ints yields only 1 or 2, so the zero branch is never taken. An empty drops
		// list leaves both slots unchanged.
		float rand = Random.Range (1, 3);
		if (rand == 0) {
			dropItem1 = dropItem2 = -1;
		} else if (rand == 1 && drops.Length > 0) {
			int randDrop = Random.Range (0, drops.Length );
			dropItem1 = drops [randDrop];
			dropItem2 = -1;
		} else if (rand == 2) {
			if (drops.Length == 1) {
				dropItem1 = drops [0];
				dropItem2 = -1;
			} else if (drops.Length == 2) {
				dropItem1 = drops [0];
				dropItem2 = drops [1];
			} else if (drops.Length > 2) {
				int[] picks = Get2Num (drops.Length);
				dropItem1 = drops [picks [0]];
				dropItem2 = drops [picks [1]];
			}
		}
	}

	/// <summary>
	/// Redraws whenever an index repeats the earlier one, giving two distinct indices below max;
	/// this needs max of at least 2, which the caller ensures with drops.Length &gt; 2.
	/// </summary>
	int[] Get2Num(int max)
	{
		int[] n = new int[2];
		bool repeated = false;
		for (int i = 0; i < 2; i++) {
			int ran = Random.Range (0, max);
			repeated = false;
			for(int j = 0; j < i; j ++){
				if( ran == n[j] ){
					repeated = true;
					break;
				}
			}

			if( repeated ){
				i --;
			}else{
				n[i] = ran;
			}
		}

		return n;
	}
}
