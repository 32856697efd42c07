/*
 * While time is slowed, adds a step of real elapsed time to the assigned particle system so its
 * effects keep moving at normal speed.
 */
using UnityEngine;

public class UnscaledTimeParticles : MonoBehaviour
{
    public ParticleSystem particleSystem;
    void Start()
    {
    }

    void Update()
    {
        if (Time.timeScale < 1.0f)
        {
            particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
