// Stand-in for Unity's asset types (textures, materials, shaders, meshes, clips, text, bundles,
// scriptable objects): they hold their values and draw or play nothing.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class RenderTexture : Texture
    {
        public int depth;

        internal RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }

    public class Shader : Object
    {
        internal Shader()
        {
        }

        public static Shader Find(string name)
        {
            // Gives a new shader for any name in this stub, unlike Unity, which returns null when
            // no shader of that name exists.
            Shader s = new Shader();
            s.name = name;
            return s;
        }

        public static void WarmupAllShaders()
        {
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public Shader shader;
        public int renderQueue = 2000;
        public Color color = Color.white;

        internal Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            color = source.color;
            foreach (KeyValuePair<string, float> kv in source.m_Floats)
                m_Floats[kv.Key] = kv.Value;
        }

        public void SetFloat(string propertyName, float value)
        {
            m_Floats[propertyName] = value;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Bounds bounds;

        public void RecalculateBounds()
        {
            if (vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices)
                b.Encapsulate(v);
            bounds = b;
        }

        public void CombineMeshes(CombineInstance[] combine)
        {
            List<Vector3> verts = new List<Vector3>();
            List<int> tris = new List<int>();
            foreach (CombineInstance c in combine)
            {
                if (c.mesh == null)
                    continue;
                int offset = verts.Count;
                foreach (Vector3 v in c.mesh.vertices)
                    verts.Add(c.transform.MultiplyPoint(v));
                foreach (int t in c.mesh.triangles)
                    tris.Add(t + offset);
            }
            vertices = verts.ToArray();
            triangles = tris.ToArray();
            RecalculateBounds();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];

        public string text
        {
            get { return Encoding.UTF8.GetString(m_Bytes); }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
    }

    // Bundles are made by the engine's build tools; here a bundle holds nothing.
    public class AssetBundle : Object
    {
        public Object mainAsset;

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            // The bytes are ignored and the bundle comes back empty and already done, unlike
            // Unity, which reads the bundle from the data asynchronously.
            AssetBundleCreateRequest request = new AssetBundleCreateRequest();
            request.assetBundle = new AssetBundle();
            request.m_Done = true;
            return request;
        }

        public Object Load(string name)
        {
            // Gives null for every name here, unlike Unity, which returns the named asset the
            // bundle holds.
            return null;
        }

        public bool Contains(string name)
        {
            return false;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle;
    }
}
