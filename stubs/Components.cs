// Stand-in for the Unity engine: camera, sound and particles as printed lines, sprites, animator, and
// box colliders with trigger contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float aspect;

        public static Camera main => Engine.ActiveComponents().OfType<Camera>().FirstOrDefault();
    }

    /// <summary>
    /// A named blank placeholder.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A named blank placeholder.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            values[name] = value;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;

        public void Play()
        {
            Console.WriteLine("sound: " + name + " plays " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            Console.WriteLine("sound: " + name + " stops");
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + name + " plays once " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() => Console.WriteLine("particles: " + name + " play");
        public void Pause() => Console.WriteLine("particles: " + name + " pause");
        public void Stop() => Console.WriteLine("particles: " + name + " stop");
    }

    /// <summary>
    /// A box centred on its object, sized by its localScale.
    /// </summary>
    public class Collider2D : Behaviour
    {
        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sizeA = transform.localScale, sizeB = other.transform.localScale;
            return Math.Abs(a.x - b.x) * 2 < Math.Abs(sizeA.x) + Math.Abs(sizeB.x)
                && Math.Abs(a.y - b.y) * 2 < Math.Abs(sizeA.y) + Math.Abs(sizeB.y);
        }

        internal float Distance(Vector2 point)
        {
            Vector3 centre = transform.position, size = transform.localScale;
            float dx = Math.Max(Math.Abs(point.x - centre.x) - Math.Abs(size.x) / 2, 0);
            float dy = Math.Max(Math.Abs(point.y - centre.y) - Math.Abs(size.y) / 2, 0);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Distance(point) <= radius);
        }

        /// <summary>
        /// Sends OnTriggerEnter2D both ways for each pair of boxes that began to overlap since the last frame.
        /// </summary>
        internal static void Step()
        {
            List<Collider2D> all = Colliders();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    if (!all[i].Overlaps(all[j]))
                        continue;
                    touching.Add((all[i], all[j]));
                    if (!contacts.Contains((all[i], all[j])) && !contacts.Contains((all[j], all[i])))
                        entered.Add((all[i], all[j]));
                }
            }
            contacts = touching;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Trigger(a, b);
                Trigger(b, a);
            }
        }

        static void Trigger(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().Where(s => s.Live).ToList())
                Engine.Send(script, "OnTriggerEnter2D", other);
        }

        static List<Collider2D> Colliders()
        {
            return Engine.ActiveComponents().OfType<Collider2D>().Where(c => c.enabled).ToList();
        }
    }
}
