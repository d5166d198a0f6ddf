// Stand-in for the Unity engine's renderers, materials, shaders, textures, sprites, lights and gizmos:
// they keep the values set on them so code and tests can read them back; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component
    {
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Light light { get { return GetComponent<Light>(); } }
    }

    public sealed partial class GameObject
    {
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material[] m_SharedMaterials = new Material[0];
        [NonSerialized] private Material[] m_Instances;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set
            {
                Material[] lMaterials = m_SharedMaterials.Length > 0 ? (Material[])m_SharedMaterials.Clone() : new Material[1];
                lMaterials[0] = value;
                sharedMaterials = lMaterials;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_SharedMaterials.Clone(); }
            set { m_SharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>This renderer's own copy of its first material, made on first use (a blank one if none is set).</summary>
        public Material material
        {
            get
            {
                if (m_SharedMaterials.Length == 0)
                {
                    m_SharedMaterials = new Material[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
                }
                return materials[0];
            }
            set
            {
                sharedMaterial = value;
                m_Instances = sharedMaterials;
            }
        }

        /// <summary>This renderer's own copies of its materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (m_Instances == null || m_Instances.Length != m_SharedMaterials.Length)
                {
                    m_Instances = new Material[m_SharedMaterials.Length];
                }
                for (int i = 0; i < m_SharedMaterials.Length; i++)
                {
                    Material lShared = m_SharedMaterials[i];
                    if (lShared != null && !ReferenceEquals(lShared, m_Instances[i]))
                    {
                        m_Instances[i] = new Material(lShared) { name = lShared.name + " (Instance)" };
                        m_SharedMaterials[i] = m_Instances[i];
                    }
                }
                return sharedMaterials;
            }
            set
            {
                sharedMaterials = value;
                m_Instances = sharedMaterials;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];

        public bool useWorldSpace { get; set; } = true;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        /// <summary>
        /// The count is read-only here and changes only through SetVertexCount, while Unity's
        /// positionCount can also be set.
        /// </summary>
        public int positionCount
        {
            get { return m_Positions.Length; }
        }

        public void SetVertexCount(int aCount)
        {
            Array.Resize(ref m_Positions, Math.Max(0, aCount));
        }

        public void SetPosition(int aIndex, Vector3 aPosition)
        {
            m_Positions[aIndex] = aPosition;
        }

        public Vector3 GetPosition(int aIndex)
        {
            return m_Positions[aIndex];
        }

        public void SetColors(Color aStart, Color aEnd)
        {
            startColor = aStart;
            endColor = aEnd;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        /// <summary>The shader of that name: one object per name.</summary>
        public static Shader Find(string aName)
        {
            if (aName == null)
            {
                return null;
            }
            // Any name, known or not, gets a shader here, created on first use; Unity's
            // Shader.Find gives null for a name it does not know.
            if (!s_Shaders.TryGetValue(aName, out Shader lShader))
            {
                lShader = new Shader { name = aName };
                s_Shaders[aName] = lShader;
            }
            return lShader;
        }

        internal static void ResetState()
        {
            s_Shaders.Clear();
        }
    }

    public class Material : Object
    {
        [Serializable]
        private sealed class Property
        {
            public string m_Name;
            public object m_Value;
        }

        private List<Property> m_Properties = new List<Property>();

        private Material()
        {
        }

        public Material(Shader aShader)
        {
            shader = aShader;
            name = aShader != null ? aShader.name : "";
        }

        public Material(Material aSource)
        {
            shader = aSource.shader;
            name = aSource.name;
            foreach (Property lProperty in aSource.m_Properties)
            {
                m_Properties.Add(new Property { m_Name = lProperty.m_Name, m_Value = lProperty.m_Value });
            }
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return Get("_MainTex_Offset", Vector2.zero); }
            set { Set("_MainTex_Offset", value); }
        }

        public void SetFloat(string aName, float aValue) { Set(aName, aValue); }
        public float GetFloat(string aName) { return Get(aName, 0f); }
        public void SetColor(string aName, Color aValue) { Set(aName, aValue); }
        public Color GetColor(string aName) { return Get(aName, Color.white); }
        public void SetVector(string aName, Vector4 aValue) { Set(aName, aValue); }
        public Vector4 GetVector(string aName) { return Get(aName, Vector4.zero); }
        public void SetTexture(string aName, Texture aValue) { Set(aName, aValue); }
        public Texture GetTexture(string aName) { return Get<Texture>(aName, null); }

        private void Set(string aName, object aValue)
        {
            Property lProperty = m_Properties.Find(p => p.m_Name == aName);
            if (lProperty == null)
            {
                m_Properties.Add(new Property { m_Name = aName, m_Value = aValue });
            }
            else
            {
                lProperty.m_Value = aValue;
            }
        }

        private T Get<T>(string aName, T aDefault)
        {
            Property lProperty = m_Properties.Find(p => p.m_Name == aName);
            return lProperty != null && lProperty.m_Value is T lValue ? lValue : aDefault;
        }
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }

        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private Texture2D()
        {
        }

        public Texture2D(int aWidth, int aHeight)
        {
            width = aWidth;
            height = aHeight;
        }
    }

    public class Sprite : Object
    {
        private Sprite()
        {
        }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }

    public class LensFlare : Behaviour
    {
        public float brightness { get; set; } = 1f;
    }

    public class Skybox : Behaviour
    {
        public Material material { get; set; }
    }

    /// <summary>Editor drawing aids: the colour is kept, nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 aFrom, Vector3 aTo) { }
        public static void DrawRay(Vector3 aFrom, Vector3 aDirection) { }
        public static void DrawSphere(Vector3 aCenter, float aRadius) { }
        public static void DrawCube(Vector3 aCenter, Vector3 aSize) { }
    }
}
