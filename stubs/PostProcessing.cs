// Stand-in for the Unity engine's post-processing, not its code: the effect settings and volumes
// that the scripts in src/ use. Volumes hold their settings; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public class ParameterOverride<T>
    {
        public T value;

        public void Override(T x) => value = x;
    }

    public sealed class BoolParameter : ParameterOverride<bool>
    {
    }

    public sealed class FloatParameter : ParameterOverride<float>
    {
    }

    public class PostProcessEffectSettings : ScriptableObject
    {
        public BoolParameter enabled = new BoolParameter();
    }

    public sealed class Vignette : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
        public FloatParameter smoothness = new FloatParameter();
    }

    public sealed class DepthOfField : PostProcessEffectSettings
    {
        public FloatParameter focusDistance = new FloatParameter();
        public FloatParameter focalLength = new FloatParameter();
    }

    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();
    }

    public sealed class PostProcessVolume : Component
    {
        public PostProcessProfile profile;
    }

    public sealed class PostProcessManager
    {
        public static PostProcessManager instance { get; } = new PostProcessManager();

        /// <summary>
        /// A volume on its own object on the given layer, holding the given settings; priority is not
        /// used, as nothing is drawn.
        /// </summary>
        public PostProcessVolume QuickVolume(int layer, float priority, params PostProcessEffectSettings[] settings)
        {
            var go = new GameObject("Quick Volume") { layer = layer };
            var volume = go.AddComponent<PostProcessVolume>();
            volume.profile = ScriptableObject.CreateInstance<PostProcessProfile>();
            volume.profile.settings.AddRange(settings);
            return volume;
        }
    }

    public static class RuntimeUtilities
    {
        public static void DestroyVolume(PostProcessVolume volume, bool destroyProfile, bool destroyGameObject = false)
        {
            if (destroyProfile)
            {
                Object.Destroy(volume.profile);
            }
            Object.Destroy(destroyGameObject ? volume.gameObject : volume);
        }
    }
}
