// Stand-in for the Unity engine, not Unity's code: clips, sources, the listener's output and
// particles as the scripts in src/ call them. Each frame mixes the playing sources at their volume
// into a stereo output of OutputRate samples a second.
using System;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal float[] data;
        internal int channels;
        internal int frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, data = new float[lengthSamples * channels], channels = channels, frequency = frequency };
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int offset = offsetSamples * channels;
            Array.Copy(data, 0, this.data, offset, Math.Min(data.Length, this.data.Length - offset));
            return true;
        }
    }

    public sealed class AudioSource : Component
    {
        private double delay;
        private double position;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1.0f;
        public bool isPlaying { get; private set; }

        public void Play() => PlayDelayed(0.0f);

        public void PlayDelayed(float delay)
        {
            this.delay = delay;
            position = 0.0;
            isPlaying = clip != null;
        }

        /// <summary>
        /// Adds this source's next output sample to both channels; a mono clip feeds both.
        /// </summary>
        internal void MixInto(float[] frame)
        {
            if (delay > 0.0)
            {
                delay -= 1.0 / AudioListener.OutputRate;
                return;
            }

            int sample = (int)(position * clip.frequency);
            if (sample * clip.channels >= clip.data.Length)
            {
                isPlaying = false;
                return;
            }

            for (int channel = 0; channel < frame.Length; channel++)
            {
                frame[channel] += clip.data[sample * clip.channels + channel % clip.channels] * volume;
            }
            position += 1.0 / AudioListener.OutputRate;
        }
    }

    public static class AudioListener
    {
        /// <summary>
        /// Fixed at 48000 here, where Unity takes the output rate from the audio device's settings.
        /// </summary>
        internal const int OutputRate = 48000;
        private const int Capacity = 16384;
        private static readonly float[][] output = { new float[Capacity], new float[Capacity] };
        private static long written;
        private static double due;

        /// <summary>
        /// The last samples.Length samples of one channel, oldest first.
        /// </summary>
        public static void GetOutputData(float[] samples, int channel)
        {
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] = output[channel][(written - samples.Length + i + Capacity) % Capacity];
            }
        }

        /// <summary>
        /// Mixing happens once a step inside Host.Step, not on a separate audio thread as in Unity,
        /// so output only advances as frames are stepped.
        /// </summary>
        internal static void Mix(float deltaTime)
        {
            var sources = Host.ActiveComponents().OfType<AudioSource>().Where(s => s.isPlaying).ToList();
            var frame = new float[2];
            for (due += deltaTime * OutputRate; due >= 1.0; due--)
            {
                frame[0] = frame[1] = 0.0f;
                foreach (var source in sources)
                {
                    source.MixInto(frame);
                }
                output[0][written % Capacity] = frame[0];
                output[1][written % Capacity] = frame[1];
                written++;
            }
        }

        internal static void Reset()
        {
            Array.Clear(output[0]);
            Array.Clear(output[1]);
            written = 0;
            due = 0.0;
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets the flag: no particles are emitted, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }
}
