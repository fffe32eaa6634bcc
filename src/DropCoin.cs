/*
 * Serializable coin-drop settings held by an enemy. SetAddRewardObj works out a count (fixed on
 * death, random or fixed per hit), then spawns that many reward objects from the shared pool one
 * unit above the given transform and tells each Coin to drop.
 */
using UnityEngine;

//杀死怪物时掉落的金币

[System.Serializable]
public class DropCoin
{
    public GameObject rewardObj;
    public bool BeRewardProbability;
    [KV.VisibilityWithBool("BeRewardProbability", true)]
    public int minRewardNum;
    [KV.VisibilityWithBool("BeRewardProbability", true)]
    public int maxRewardNum;
    [KV.VisibilityWithBool("BeRewardProbability", false)]
    public int RewardNum;

    public int enemyDeadRewardNum;

    /// <summary>
    /// 生成掉落物品
    /// </summary>
    public void SetAddRewardObj(Transform targetPos, bool isEnemyDead)
    {
        int curNum = 0;
        if (isEnemyDead)
        {
            curNum = enemyDeadRewardNum;
        }
        else
        {
            // Integer Random.Range excludes the max, so min 1 and max 4 yields 1, 2 or 3 coins.
            curNum = BeRewardProbability ? Random.Range(minRewardNum, maxRewardNum) : RewardNum;
        }

        // A count of zero or less spawns nothing.
        for (int i = 0; i < curNum; i++)
        {
            GameObject obj = Data.self.objectPool.SetSpawn(rewardObj, targetPos.position + Vector3.up, targetPos.rotation);
            if (obj.GetComponent<Coin>())
            {
                obj.GetComponent<Coin>().CoinDropDown();
            }
        }
    }
}
