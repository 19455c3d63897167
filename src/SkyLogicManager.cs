/*
 * Drives an insanity meter from silence. Each frame it measures the RMS of the left and right
 * audio output channels; while their sum has stayed at zero longer than a short threshold,
 * insanity rises, otherwise it falls. A vignette and a depth-of-field effect created on Start
 * follow the level. When it reaches 1, the scene's Death component is told to die, only once. The
 * post-processing volume is destroyed along with this object.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class SkyLogicManager : MonoBehaviour
{
    public float TimeToDetectSilence = 0.2f;
    public float TimeToDeath = 10;
    public float TimeToFullRecovery = 5;

    [field: Tooltip("Detected intensity of the left channel between 0 (no sound) and 1 (max intensity). Common value for loud sound around 0.5.")]
    public float LeftChannelIntensity { get; private set; }

    [field: Tooltip("Detected intensity of the right channel between 0 (no sound) and 1 (max intensity). Common value for loud sound around 0.5.")]
    public float RightChannelIntensity { get; private set; }

    [field: Tooltip("Current level of insanity between 0 (fully sane) and 1 (fully insane).")]
    public float InsanityLevel { get; private set; }

    /// <summary>
    /// 4096 output samples are read per channel each frame.
    /// </summary>
    private const int SampleCount = 4096;
    private float[] _samples;
    private bool playerKilled = false;
    /// <summary>
    /// Seconds the summed intensity has stayed at or below float.Epsilon; any sound resets it to 0.
    /// </summary>
    private float zeroIntensityDuration = 0;

    private PostProcessVolume _postProcessingVolume;
    private Vignette _vignetteEffect;
    private DepthOfField _depthOfFieldEffect;

    /// <summary>
    /// Root mean square of the latest output samples, reusing one buffer; e.g. samples 0.5 and -0.5
    /// give sqrt((0.25 + 0.25) / 2) = 0.5.
    /// </summary>
    private float GetMasterChannelRMS(int channel)
    {
        AudioListener.GetOutputData(_samples, channel);
        float result = 0f;
        for (int i = 0; i < _samples.Length; i++)
        {
            result += _samples[i] * _samples[i];
        }

        return Mathf.Sqrt(result / _samples.Length);
    }

    private void Start()
    {
        _samples = new float[SampleCount];

        LeftChannelIntensity = 0;
        RightChannelIntensity = 0;
        InsanityLevel = 0;

        StartInsanityEffect();
    }


    private void Update()
    {
        LeftChannelIntensity = GetMasterChannelRMS(0);
        RightChannelIntensity = GetMasterChannelRMS(1);

        float sumIntensity = LeftChannelIntensity + RightChannelIntensity;
        // Silence means both channels are effectively zero.
        if (sumIntensity <= float.Epsilon)
        {
            zeroIntensityDuration += Time.deltaTime;
        }
        else
        {
            zeroIntensityDuration = 0;
        }

        // After the kill the level is no longer changed, so the effects stay at their final
        // strength.
        if (!playerKilled)
        {
            float newInsanityLevel = InsanityLevel;

            // Silence must last longer than TimeToDetectSilence (0.2 s by default) before insanity
            // starts rising.
            if (zeroIntensityDuration > TimeToDetectSilence)
            {
                // Make player insane.
                float insanityPerSecond = 1 / TimeToDeath;
                // TimeToDeath 10 gives 0.1 per second, so going from 0 to full insanity takes 10 s
                // of silence.
                newInsanityLevel += insanityPerSecond * Time.deltaTime;
            }
            else
            {
                // Make player less insane.
                float insanityPerSecond = 1 / TimeToFullRecovery;
                // TimeToFullRecovery 5 gives 0.2 per second, so a full meter drains in 5 s of
                // sound.
                newInsanityLevel -= insanityPerSecond * Time.deltaTime;
            }

            InsanityLevel = Mathf.Clamp(newInsanityLevel, 0, 1);
        }

        UpdateInsanityEffect();

        // playerKilled makes Die get requested only once; with no Death component in the scene,
        // the level simply stays frozen.
        if (InsanityLevel >= 1 && !playerKilled)
        {
            playerKilled = true;

            Death deathComponent = FindObjectOfType<Death>();
            if (deathComponent != null)
            {
                deathComponent.Die();
            }
        }

        Debug.Log(string.Format("Sample count = {0}: Insanity level: {1}% {5}<- Detected volume {2} @ left + {3} @ right = {4}", SampleCount, InsanityLevel * 100, LeftChannelIntensity, RightChannelIntensity, sumIntensity, playerKilled ? "PLAYER KILLED " : ""));
    }

    private void StartInsanityEffect()
    {
        // The effects are built in code with fixed starting values, then handed to a quick volume
        // with priority 100 on the main camera's layer.
        _vignetteEffect = ScriptableObject.CreateInstance<Vignette>();
        _vignetteEffect.enabled.Override(true);
        _vignetteEffect.intensity.Override(1.0f);
        _vignetteEffect.smoothness.Override(1.0f);

        _depthOfFieldEffect = ScriptableObject.CreateInstance<DepthOfField>();
        _depthOfFieldEffect.enabled.Override(true);
        _depthOfFieldEffect.focusDistance.Override(1.0f);
        _depthOfFieldEffect.focalLength.Override(1.0f);

        // Needs a camera tagged MainCamera in the scene when Start runs.
        int layer = Camera.main.gameObject.layer;
        _postProcessingVolume = PostProcessManager.instance.QuickVolume(layer, 100, _depthOfFieldEffect, _vignetteEffect);
    }

    private void UpdateInsanityEffect()
    {
        _vignetteEffect.intensity.value = InsanityLevel;
        // E.g. insanity 0.5 gives vignette intensity 0.5 and focal length 150.
        _depthOfFieldEffect.focalLength.value = InsanityLevel * 300.0f;
    }

    private void OnDestroy()
    {
        // Removes the quick volume together with its profile and game object.
        RuntimeUtilities.DestroyVolume(_postProcessingVolume, destroyProfile: true, destroyGameObject: true);
    }
}
