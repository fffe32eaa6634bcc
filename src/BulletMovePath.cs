using UnityEngine;

// How a fly-mode bullet moves: straight ahead along its own forward at speed; FlyShootBullet starts
// it and steps it each frame.
[System.Serializable]
public class BulletMovePath
{
    public float speed;

    Transform moveTF;

    public void SetStartMove(Transform tf)
    {
        moveTF = tf;
    }

    public void Update()
    {
        moveTF.Translate(Vector3.forward * speed * Tool.deltaTime);
    }
}
