// Stand-in for UnityEngine's Renderer, SpriteRenderer and MeshRenderer (engine stand-in): state only, nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }
}
