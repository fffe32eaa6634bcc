/*
 * Holds an array of times; enabling runs an empty method.
 */
using UnityEngine;

public class HideComeCamera : MonoBehaviour
{
    public float[] times;
    public void OnEnable()
    {
    }
}
