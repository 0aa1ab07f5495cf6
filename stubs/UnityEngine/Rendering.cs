// Stand-in for Unity's rendering data (Mesh, MeshFilter, MeshRenderer, Material, Sprite, SpriteRenderer,
// ParticleSystem): the values the scripts set and read; nothing is drawn.
namespace UnityEngine
{
    public class Mesh : Object
    {
        /// <summary>
        /// Unlike Unity, whose vertices and colors getters return copies, these arrays are the
        /// mesh's own, so writing an element changes the mesh.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        internal Color startColor = Color.white;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient startColor
            {
                get => new MinMaxGradient { color = system.startColor };
                set => system.startColor = value.color;
            }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient { color = color };
        }
    }
}
