// The stand-in's own members, not the engine's: what the host program uses to play the engine's
// part, the frame step and the input and sound for the next frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        private static int _frames;

        /// <summary>
        /// Keys held, touches and the mouse position, read by Input until the host changes them.
        /// </summary>
        public static readonly List<KeyCode> Keys = new List<KeyCode>();
        public static readonly List<Touch> Touches = new List<Touch>();
        public static Vector3 MousePosition;

        /// <summary>
        /// The microphone hears these samples from now on.
        /// </summary>
        public static void Hear(float[] samples, int sampleRate)
        {
            Microphone.Hear(samples, sampleRate);
        }

        /// <summary>
        /// One frame: the clock goes on by 1/30 s, the microphone writes, then Start and Update are
        /// sent to the scripts of active objects.
        /// </summary>
        public static void Frame()
        {
            Time.time = ++_frames / 30f;
            Microphone.Write();
            var scripts = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (var script in scripts.Where(s => !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                script.Send("Start");
            }
            foreach (var script in scripts.Where(s => s.gameObject.activeInHierarchy))
                script.Send("Update");
        }
    }
}
