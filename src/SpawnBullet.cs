using UnityEngine;

// A skill object a rabbit fires; RabbitShowSkillEffect tells it which rabbit.
public class SpawnBullet : MonoBehaviour
{
    [System.NonSerialized]
    public RabbitBase rabbit;
}
