/*
 * Reverses the motion of a particle system on demand: Invert caches the ParticleSystem and a
 * particle buffer on first use, flips the start speed for future particles, then negates the
 * velocity of each living particle and writes them back.
 */
using UnityEngine;

public class InvertParticleEffect : MonoBehaviour
{
    private ParticleSystem m_System;
    private ParticleSystem.Particle[] m_Particles;


    private void InitializeIfNeeded()
    {
        if (m_System == null)
        {
            m_System = GetComponent<ParticleSystem>();
        }
        // The buffer is regrown only when maxParticles exceeds its length, so GetParticles can
        // copy every living particle.
        if (m_Particles == null || m_Particles.Length < m_System.maxParticles)
        {
            m_Particles = new ParticleSystem.Particle[m_System.maxParticles];
        }
    }

    [ShowFunctionForInspector]
    public void Invert()
    {
        InitializeIfNeeded();
        m_System.startSpeed *= -1;

        int numParticlesAlive = m_System.GetParticles(m_Particles);

        // Change only the particles that are alive
        for (int i = 0; i < numParticlesAlive; i++)
        {
            m_Particles[i].velocity *= -1.0f;
        }

        // Apply the particle changes to the particle system
        m_System.SetParticles(m_Particles, numParticlesAlive);
    }
}
