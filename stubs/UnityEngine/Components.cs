// Stand-in for Unity's engine components and assets (UnityEngine): Animator, ParticleSystem, AudioSource,
// AudioSettings, AudioListener, AudioClip, SpriteRenderer, Collider2D, CircleCollider2D, Camera, Canvas, Sprite
// and Texture2D. They keep and report the state the game sets; nothing is drawn, animated, played or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;

        // The names of the bool and trigger parameters now set; a trigger stays set, as no state machine
        // consumes it here.
        private List<string> setParameters = new List<string>();

        public void SetBool(string name, bool value)
        {
            setParameters.Remove(name);
            if (value)
            {
                setParameters.Add(name);
            }
        }

        public bool GetBool(string name)
        {
            return setParameters.Contains(name);
        }

        public void SetTrigger(string name)
        {
            SetBool(name, true);
        }
    }

    public class ParticleSystem : Component
    {
        private bool m_IsPlaying;

        public bool isPlaying
        {
            get { return m_IsPlaying; }
        }

        public void Play()
        {
            m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        public float spatialBlend;
        public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

        private bool m_IsPlaying;

        public bool isPlaying
        {
            get { return m_IsPlaying; }
        }

        public void Play()
        {
            m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }

        // As Unity does: a temporary "One shot audio" object plays the clip; with no clip length known here
        // it is removed at the end of the frame.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Destroy(go);
        }
    }

    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }

    public static class AudioSettings
    {
        public static int outputSampleRate = 48000;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public class Canvas : Behaviour
    {
        // A canvas with a higher order is drawn over one with a lower order.
        public int sortingOrder;
    }

    public class Sprite : Object
    {
        // A sprite cut from the texture; it takes the texture's name.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }
    }

    public class Texture2D : Object
    {
        private int m_Width;
        private int m_Height;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }
    }
}
