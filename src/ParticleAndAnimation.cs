using UnityEngine;

/// <summary>
/// Particle and animation.
/// 
/// Play all found particle systems and animations. 
/// </summary>
public class ParticleAndAnimation : MonoBehaviour
{
    /// <summary>
    /// Only the one-shot mode runs by itself; Play Loop is reached from the context menu or other
    /// callers.
    /// </summary>
    void Start()
    {
        PlayOnce();
    }

    /// <summary>
    /// Plays all particle systems and legacy animations as loop.
    /// </summary>
    [ContextMenu("Play Loop")]
   public void PlayLoop()
    {
        // Passing true also gathers systems on inactive children, so hidden children are set up
        // too. PlayOnce does the same.
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem particleSystem in particleSystems)
        {
            particleSystem.loop = true;
            particleSystem.Play();
        }

        Animation[] animations = GetComponentsInChildren<Animation>(true);
        foreach (Animation animation in animations)
        {
            // The wrap mode is set on each Animation component before Play, so it applies to that
            // playback.
            animation.wrapMode = WrapMode.Loop;
            animation.Play();
        }

    }

    /// <summary>
    /// Plays all particle systems and legacy animations as once.
    /// </summary>
    [ContextMenu("Play Once")]
    public void PlayOnce()
    {
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem particleSystem in particleSystems)
        {
            particleSystem.loop = false;
            particleSystem.Play();
        }

        Animation[] animations = GetComponentsInChildren<Animation>(true);
        foreach (Animation animation in animations)
        {
            animation.wrapMode = WrapMode.Once;
            animation.Play();
        }
    }
}
