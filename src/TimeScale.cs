/*
 * Counts nested pause requests: each SetPause(true) sets timeScale to 0, and normalTimeScale comes
 * back only when every pause has been matched by a SetPause(false); extra unpauses at zero are
 * ignored.
 */
using UnityEngine;

public static class TimeScale
{

	static int pauseNum;
	/// <summary>
	/// 设最优先 为0 
	/// </summary>
	static float normalTimeScale = 1;

    public static void SetPause( bool isPause )
	{
		if( isPause )
		{
			pauseNum++;
			Time.timeScale = 0;
		}
		else 
		{
			if( pauseNum > 0 )
			{
				pauseNum--;
				if( pauseNum == 0 )
				{
					Time.timeScale = normalTimeScale;
				}
			}
		}
	}

	/// <summary>
	/// 设置原始timeScale
	/// </summary>
	/// <param name="timeScale"></param>
	public static void SetNormalTimeScale( float timeScale )
	{
		normalTimeScale = timeScale;
		
		if( pauseNum == 0 )
		{
			Time.timeScale = timeScale;
		}
	}

    public static bool GetCurIsPause()
    {
        return (pauseNum == 0) ? false : true;
    }
}
