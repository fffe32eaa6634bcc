/*
 * Falls downward, and on touching the scene layer while a player exists it replaces the current
 * player. It destroys that player, spawns a death effect at the same spot, and brings in either a
 * waiting trial object or a chapter-specific player prefab there. It then updates the camera and
 * skill cooldown and recycles itself.
 */
using UnityEngine;

public class CreatNewPlayer : MonoBehaviour 
{
	public GameObject DeadEffect;
	private Transform MyTF;
	
	public ChapterNewPlayer[] chapterNewPlayer;
	public float MoveSpeed;
	
	void Awake()
	{
		MyTF = transform;
	}
	
	void Update()
	{
		MyTF.Translate(MoveSpeed * -Vector3.up * Tool.deltaTime);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == Data.self.sceneLayer)
		{
			if(Data.self.CurPlayer != null)
			{
				Data.self.beBtnDisable = false;

				if(getPlayerId() != 4)
				{
					CameraMgr.self.shakeScreen(ShakeType.shakeType1);
				}
				// The position is read before Destroy so that the effect and the replacement
				// appear where the old player stood.
				Vector3 curPos = Data.self.CurPlayer.transform.position;
				Destroy(Data.self.CurPlayer.gameObject);
				Data.self.objectPool.SetSpawn(DeadEffect, curPos, Quaternion.identity);
				if(GamePlayers.self.tryGameObj)
				{
					GamePlayers.self.tryGameObj.SetActive(true);
					Data.self.CurPlayer = GamePlayers.self.tryGameObj.GetComponent<Player_CarAndRobot>().playerCar;
					// Clearing tryGameObj means the waiting object is used only once; later drops
					// instantiate a prefab.
					GamePlayers.self.tryGameObj = null;
					Data.self.CurPlayer.myTF.position = curPos;
				}
				else
				{
					Instantiate(GamePlayers.self.players[getPlayerId()], curPos , Quaternion.identity);
				}
				Data.self.CurPlayer.IsShiYong = true; 
				Data.self.curPlayerI = getPlayerId();
				CameraMgr.self.SetFollowTarget( Data.self.CurPlayer.transform );
				GamePanel.self.GetSkillCD(false);
				Pool.SetRecycleOrDestroy(gameObject);
			}		
		}
	}
	
	/// <summary>
	/// Returns playerI of the first entry whose chapterI matches the selected chapter, or 0 when
	/// none does.
	/// </summary>
	private int getPlayerId()
	{
		for(int i = 0; i < chapterNewPlayer.Length; i++)
		{
			if(Data.self.selectChapterI == chapterNewPlayer[i].chapterI)
			{
				return chapterNewPlayer[i].playerI;
			}
		}
		return 0;
	}     
	
	[System.Serializable]
	public class ChapterNewPlayer
	{
		public int chapterI;
		public int playerI;
	}
}
