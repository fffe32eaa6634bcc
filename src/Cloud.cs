/*
 * Scrolls cloud objects along world z each frame. Each cloud's speed changes by its own
 * acceleration, camera movement is compensated for, and each cloud wraps between two viewport x
 * positions taken at its depth from the camera. Nothing moves while there is no current player.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cloud : MonoBehaviour 
{
	public List<CloudMoveClass> cloudData= new List<CloudMoveClass>();
    
	private CloudMoveClass cmc;
	
	void Update()
	{
		CloudMove();
	}
	
	void CloudMove()
	{
		if(Data.self.CurPlayer == null)
		{
			return;
		}
		
		for(int i = 0; i < cloudData.Count; i++)
		{
			if(cloudData[i] == null)
			{
				continue;
			}
			cmc = cloudData[i];
			
			// A zero speed counts as unset and is replaced by originalSpeed, which also happens if
			// acceleration brings the speed to exactly zero.
			if(cmc.curSpeed == 0)
			{
				cmc.curSpeed = cmc.originalSpeed;
			}
			
			// Example: direction 1, speed 2 and a 0.1 s frame add 0.2, and then the camera's z
			// movement for this frame is subtracted.
			Tool.SetPositionZ(cmc.cloudObj.transform, (cmc.cloudObj.transform.position.z + cmc.direction * cmc.curSpeed * Tool.deltaTime - CameraMgr.self.curMoveV3.z));
			cmc.curSpeed = cmc.curSpeed + cmc.acceleration * Tool.deltaTime;//改变速度
			// The viewport depth is the x distance from camera to cloud; once past toPosInScreen
			// with direction 1 the cloud jumps to fromPosInScreen and its speed resets, and the
			// next branch mirrors this for direction -1.
			if(cmc.cloudObj.transform.position.z >= Camera.main.ViewportToWorldPoint(new Vector3(cmc.toPosInScreen,0.5f,Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z && cmc.direction == 1)
			{
				Tool.SetPositionZ(cmc.cloudObj.transform, Camera.main.ViewportToWorldPoint(new Vector3(cmc.fromPosInScreen,0.5f,Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z);//右
				cmc.curSpeed = cmc.originalSpeed;
			}
			else if(cmc.cloudObj.transform.position.z <= Camera.main.ViewportToWorldPoint(new Vector3(cmc.fromPosInScreen,0.5f,Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z && cmc.direction == -1)
			{
				Tool.SetPositionZ(cmc.cloudObj.transform, Camera.main.ViewportToWorldPoint(new Vector3(cmc.toPosInScreen,0.5f,Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z);//左
				cmc.curSpeed = cmc.originalSpeed;
			}
		}
	}
}
