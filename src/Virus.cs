using UnityEngine;

// A virus enemy: shots aim at shootTargetPoint (Biont.GetShootTarPos).
public class Virus : MonoBehaviour
{
    public Transform shootTargetPoint;
}
