/*
 * A born point: a transform paired with the rabbit that holds it.
 */
using UnityEngine;

public class RabbitBornTra : MonoBehaviour {
    public Transform myTransform;
    public RabbitBase rabbit;
}
