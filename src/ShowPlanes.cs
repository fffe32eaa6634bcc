/*
 * Shows one plane model at a time, cloning each prefab from Data.self only on first request and
 * caching it by index in an array sized Data.MaxCar. showPlanes hides every uiPlane holder, then
 * makes sure the model exists and shows the chosen one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShowPlanes : MonoBehaviour
{
	public Transform[] uiPlane;

	public Transform[] planesItems;

	private Transform[] planes = new Transform[Data.MaxCar];
	void Awake()
	{
		ShowRole(Data.self.curCarI);
	}
	private
	void ShowRole(int planeI)
	{
		// The null check makes each index clone at most once.
		if (planes[planeI] == null)
		{
			planes[planeI] = GameObject.Instantiate<Transform>(Data.self.UiRole_Plane[planeI]);
			planes[planeI].SetParent(planesItems[planeI], false);
		}
	}

	public
		void showPlanes(int roleI)
	{
		hideTanks();
		ShowRole(roleI);
		uiPlane[roleI].gameObject.SetActive(true);
	}

	void hideTanks()
	{
		for (int i = 0; i < uiPlane.Length; i++)
		{
			uiPlane[i].gameObject.SetActive(false);
		}
	}
}
