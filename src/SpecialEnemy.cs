using UnityEngine;

// A fly-mode enemy that can speak: FlyDialog shows its bubble at DialogPosTF (else at its body centre).
public class SpecialEnemy : ObjectBase
{
    public static int ShowShoesAudioNum;

    public Transform DialogPosTF;
}
