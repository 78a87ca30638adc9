// Stand-in for the Unity engine's built-in components and assets (colliders, renderers, Animator,
// Light, Camera, AudioSource, TextMesh, TextAsset, Font, Sprite, AudioClip). They hold values; an
// animation or a sound writes a line, as a player would see or hear it. Not Unity's code.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual Vector3 Half => new Vector3(0.5f, 0.5f, 0.5f);
        internal (Vector3 min, Vector3 max) Bounds() => (transform.position - Half, transform.position + Half);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Half => size * 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Half => new Vector3(radius, radius, radius);
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows = LightShadows.Soft;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
            Console.WriteLine($"{gameObject.name} plays {stateName}");
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>The stand-in's screen is the x-y plane seen along z, one unit a pixel.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectOfType<Camera>();
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { collider = Engine.Raycast(ray) };
            return hit.collider;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public void Play()
        {
            if (!mute) Console.WriteLine("Sound: " + clip?.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Sound: " + clip?.name);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Font : Object
    {
    }

    public class Sprite : Object
    {
    }
}
