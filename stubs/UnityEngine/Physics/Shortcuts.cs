// Stand-in for the Unity 4 component shortcuts: rigidbody and collider on Component and GameObject.
namespace UnityEngine
{
    public partial class Component
    {
        public Rigidbody rigidbody
        {
            get { return m_GameObject.GetComponent<Rigidbody>(); }
        }

        public Collider collider
        {
            get { return m_GameObject.GetComponent<Collider>(); }
        }
    }

    public sealed partial class GameObject
    {
        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }
    }
}
