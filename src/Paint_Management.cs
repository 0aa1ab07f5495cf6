using UnityEngine;

/// <summary>
/// Keeps the particle system on the player in the colour of the player's material.
/// </summary>
public class Paint_Management : MonoBehaviour
{
    public void SetParticleSystemColor()
    {
        ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
        main.startColor = GetComponent<MeshRenderer>().material.color;
    }
}
