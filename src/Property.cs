/*
 * Component whose Start callback does nothing.
 */
using UnityEngine;

public class Property : MonoBehaviour
{
	void Start()
	{
	}
}
