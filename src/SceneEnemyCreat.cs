/*
 * Wakes enemies already placed in the scene the first time the player enters the trigger. Each one
 * is activated, spawn-initialised with its own idle type, and given the EnemyCreat on the same
 * object as its parent. That EnemyCreat is also flagged, so its finish counts one extra wave.
 * ActiveEnemies and SetDetectionRadius apply a change across the same list.
 */
using UnityEngine;

public class SceneEnemyCreat : MonoBehaviour {

	[System.Serializable]
	public class EnemyProperty
	{
		public GameObject enemy;
		public IdleType idleType;
	}
	public EnemyProperty[] SceneEnemys;
	/// <summary>
	/// Makes the wake-up happen only once.
	/// </summary>
	private bool isTriggle = false;
	void OnTriggerEnter(Collider other)
	{
		if(isTriggle)
		{
			return;
		}
		if (other.gameObject.layer == Data.self.playerLayer && other.gameObject.GetComponent<Player>() != null)
		{
			ShowEnemy();
			isTriggle = true;
		}
	}
	void ShowEnemy()
	{
		// May be null when no EnemyCreat sits on this object; it is still passed to InitParent.
		EnemyCreat tempEnemyCreat = GetComponent<EnemyCreat>();
		if(tempEnemyCreat != null)
		{
			tempEnemyCreat.isHaveSceneEnemy = true;
		}
		GameObject tempEnemyObj = null;
		Enemy tempEnemy = null;
		for(int i = 0;i < SceneEnemys.Length;i++)
		{
			SceneEnemys[i].enemy.gameObject.SetActive(true);
			tempEnemyObj = SceneEnemys[i].enemy;
			tempEnemy = tempEnemyObj.GetComponent<Enemy>();
			if(tempEnemy != null)
			{
				tempEnemy.SpawnInit(true,SceneEnemys[i].idleType);
			}
			tempEnemyObj.GetComponent<Biont>().InitParent(tempEnemyCreat);

		}
	}

	//---------------//基础怪所需方法，方便出生之后能活动
	public void ActiveEnemies()
	{
		for(int i = 0;i < SceneEnemys.Length;i++)
		{
			if(SceneEnemys[i].enemy.GetComponent<Enemy>() != null)
			{
				Enemy temEnemy = SceneEnemys[i].enemy.GetComponent<Enemy>();
				temEnemy.isAwake = true;
				// Only the 拳击狼 type is also switched to the Enter state.
				if(temEnemy.biontType ==BiontType.拳击狼)
				{
					temEnemy.SetState(Enemy.StateEnum.Enter);
				}
			}
		}
	}

	/// <summary>
	/// 为了让精灵子对象一出生状态机状态，就停止，否则精灵子对象在出生模式就会闪烁效果
	/// </summary>
	public void SetDetectionRadius()
	{
		for(int i = 0;i < SceneEnemys.Length;i++)
		{
			if(SceneEnemys[i].enemy.GetComponent<Enemy>() != null)
			{
				// Zero radius is set on each enemy that has an Enemy component.
				SceneEnemys[i].enemy.GetComponent<Enemy>().detectionRadius = 0;
			}
		}
	}
}
