// Stands in for the Unity engine's Rigidbody and renderers: values only, nothing is moved or drawn.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public float drag { get; set; }

        public bool useGravity { get; set; } = true;
    }

    public class Renderer : Component
    {
        public Bounds bounds { get; set; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
