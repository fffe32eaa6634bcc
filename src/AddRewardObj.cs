/*
 * Spawns a number of reward objects from the shared object pool at a target. The count is either
 * fixed or random within a range, and any spawned object that has a Coin component gets its burst
 * triggered.
 */
using UnityEngine;
using KV;

[System.Serializable]
public class AddRewardObj 
{
	public GameObject rewardObj;
	
	public bool BeRewardProbability;
	[VisibilityWithBool("BeRewardProbability",true)]
	public int minRewardNum;
	[VisibilityWithBool("BeRewardProbability", true)]
	public int maxRewardNum;
	[VisibilityWithBool("BeRewardProbability",false)]
	public int RewardNum;

	public void SetAddRewardObj(Transform targetPos)
	{
		// Unity's integer Random.Range excludes its upper bound, so minRewardNum 2 and
		// maxRewardNum 5 yield 2, 3 or 4 items; a count of zero or less spawns nothing.
		int getRewardNum = BeRewardProbability ? Random.Range(minRewardNum, maxRewardNum) : RewardNum;
		for(int i = 0; i < getRewardNum; i++)
		{
			// Each item appears one unit above the target and takes the target's rotation.
			GameObject rewardGo = Data.self.objectPool.SetSpawn(rewardObj, targetPos.position + Vector3.up, targetPos.rotation);
			if(rewardGo.GetComponent<Coin>())
			{
				rewardGo.GetComponent<Coin>().CoinExplode();
			}
		}

	}
}
