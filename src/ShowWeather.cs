/*
 * One-shot trigger that swaps one weather object for another when a player passes, then
 * deactivates itself.
 */
using UnityEngine;

/// <summary>
/// 显示天气的触发器
/// </summary>
public class ShowWeather : MonoBehaviour {
	public GameObject hideWeather;
	public GameObject showWeather;

	private bool isTrigger;
	private void Awake () {
		isTrigger = false;
	}

	private void OnTriggerEnter (Collider other) {
		if(isTrigger)
			return;
		
		if (other.gameObject.layer == Data.self.playerLayer && other.gameObject.GetComponent<Player>()!=null) {
			// isTrigger is cleared only in Awake, so the swap does not repeat when the object is
			// re-enabled.
			isTrigger = true;
			if (hideWeather!=null) {
				hideWeather.SetActive(false);
			}
			
			if (showWeather!=null) {
				showWeather.SetActive(true);
			}
			
			gameObject.SetActive(false);
		}
	}
}
