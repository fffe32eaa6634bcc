using UnityEngine;

/// <summary>
/// Steps the particle system by hand with real time while timeScale is 0, so effects keep moving on
/// the pause screen.
/// </summary>
public class DoParticle : MonoBehaviour
{
    ParticleSystem particle;

    private float lasttime;

    private void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    private void OnEnable()
    {
        lasttime = (float)Time.realtimeSinceStartup;
    }

    void Update()
    {
        if (Time.timeScale == 0)
        {
            var pastDeltaTime = (float)Time.realtimeSinceStartup -  lasttime;

            lasttime = Time.realtimeSinceStartup;

            // lasttime advances every frame, so each paused frame steps only the real time since
            // the previous frame.
            particle.Simulate(pastDeltaTime, true,false);
        }
        else
        {
            lasttime = Time.realtimeSinceStartup;
        }
    }
}
