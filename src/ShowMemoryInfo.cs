/*
 * Draws Unity Profiler memory figures as red text on each OnGUI pass, reusing one GUIStyle and one
 * StringBuilder.
 */
using UnityEngine;

public class ShowMemoryInfo : MonoBehaviour
{
	private GUIStyle style = new GUIStyle();
	private System.Text.StringBuilder info = new System.Text.StringBuilder();

	private void OnGUI()
	{
		//应该确保始终从GetMonoUsedSize的值中减去GetMonoHeapSize的值。 
		//出现差异意味着由于内存碎片或由垃圾回收器平台造成的“额外未使用空间” 
		style.normal.background = null;
		style.normal.textColor = new Color(1f, 0f, 0f);
		// Cleared on each pass so the builder holds only the current lines.
		info.Remove(0, info.Length);
		// Byte counts are divided by 1024 twice and shown with one decimal, so 52,428,800 bytes
		// prints as 50.0 MB.
		info.AppendLine("usedHeapSize : " + System.Convert.ToDouble((float)Profiler.usedHeapSize / 1024f / 1024f).ToString("0.0") + " MB");
		info.AppendLine("logFile : " + UnityEngine.Profiler.logFile);
		info.AppendLine("GetMonoHeapSize : " + System.Convert.ToDouble((float)Profiler.GetMonoHeapSize() / 1024f / 1024f).ToString("0.0") + " MB");
		info.AppendLine("GetMonoUsedSize : " + System.Convert.ToDouble((float)Profiler.GetMonoUsedSize() / 1024f / 1024f).ToString("0.0") + " MB");
		info.AppendLine("实际分配内存GetTotalAllocatedMemory : " + System.Convert.ToDouble((float)Profiler.GetTotalAllocatedMemory() / 1024f / 1024f).ToString("0.0") + " MB");
		info.AppendLine("总内存/GetTotalReservedMemory : " + System.Convert.ToDouble((float)Profiler.GetTotalReservedMemory() / 1024f / 1024f).ToString("0.0") + " MB");
		info.AppendLine("未使用内存/GetTotalUnusedReservedMemory : " + System.Convert.ToDouble((float)Profiler.GetTotalUnusedReservedMemory() / 1024f / 1024f).ToString("0.0") + " MB");
		// The label starts an eighth of the screen width from the left and 100 pixels down, and
		// spans half the screen width.
		GUI.Label(new Rect(Screen.width / 8, 100, Screen.width / 2, Screen.height), info.ToString(), style);
	}
}
