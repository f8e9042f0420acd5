// Stand-in of the Unity engine (UnityEngine): objects, components and the parts the game's scripts use.
// It draws nothing and plays no sound; the frame loop and scene loading live in Engine.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string ObjectName;
        internal bool Destroyed;

        public virtual string name { get { return ObjectName; } set { ObjectName = value; } }

        internal virtual bool IsGone { get { return Destroyed; } }

        /// <summary>
        /// Only a GameObject can be cloned in this stub, and passing a component throws
        /// InvalidCastException; Unity also accepts a component, clones its whole object and
        /// returns the matching component.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = (GameObject)original;
            return Engine.Clone(source, source.transform.position);
        }

        /// <summary>
        /// The rotation argument is ignored in this stub, whereas Unity applies it to the clone.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone((GameObject)original, position);
        }

        /// <summary>
        /// Only GameObjects are destroyed in this stub, and a component passed here is left in
        /// place; Unity removes that component from its object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null && !go.Destroyed)
                Engine.DestroyLater(go);
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.IsGone;
            bool bNull = (object)b == null || b.IsGone;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Equals compares references only, so a destroyed object does not equal null through
        /// Equals in this stub, unlike Unity, where Equals follows the same null rule as ==.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelf = true;
        private readonly Transform OwnTransform;

        public GameObject(string name)
        {
            this.name = name;
            OwnTransform = new Transform();
            Attach(OwnTransform);
            Engine.Register(this);
        }

        public Transform transform { get { return OwnTransform; } }

        public bool activeSelf { get { return ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { ActiveSelf = value; }

        internal void Attach(Component c)
        {
            c.OwnerObject = this;
            Components.Add(c);
        }

        // Only the host adds components, while it builds a scene: they wake with the scene.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in Components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        // Self first, then the children, depth first; inactive objects are passed over.
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            if (!go.ActiveSelf)
                return;
            foreach (Component c in go.Components)
                if (c is T)
                    found.Add((T)c);
            foreach (Transform child in go.transform.Children)
                Collect(child.gameObject, found);
        }

        // Calls the method, public or not, on each script of this object.
        public void SendMessage(string methodName)
        {
            foreach (Component c in Components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null)
                    Engine.Call(script, methodName);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// A tag that no object carries gives an empty array in this stub (and null from
        /// FindGameObjectWithTag), unlike Unity, which throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects)
                if (go.tag == tag && go.activeInHierarchy)
                    found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject OwnerObject;

        public GameObject gameObject { get { return OwnerObject; } }
        public Transform transform { get { return OwnerObject.transform; } }
        public string tag { get { return OwnerObject.tag; } set { OwnerObject.tag = value; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public override string name { get { return OwnerObject.name; } set { OwnerObject.name = value; } }

        internal override bool IsGone { get { return OwnerObject == null || OwnerObject.Destroyed; } }

        public T GetComponent<T>() where T : Component { return OwnerObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return OwnerObject.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : Component { return OwnerObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return OwnerObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { OwnerObject.SendMessage(methodName); }

        // The copy that Instantiate puts on a clone; scripts are copied field by field instead.
        internal virtual Component CopyPart()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;
    }

    // Position is the world position, localScale the local scale; a child keeps its offset (no rotation).
    public class Transform : Component
    {
        private Transform Parent;
        internal readonly List<Transform> Children = new List<Transform>();
        internal Vector3 LocalPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Rotation is always identity and the setter discards the value in this stub, unlike
        /// Unity, which stores and applies it.
        /// </summary>
        public Quaternion rotation { get { return Quaternion.identity; } set { } }

        public Transform parent
        {
            get { return Parent; }
            // World position is kept, but localScale is left as it was, so the world scale changes
            // with the new parent; Unity adjusts the local scale to keep the world scale.
            set
            {
                Vector3 world = position;
                if (Parent != null)
                    Parent.Children.Remove(this);
                Parent = value;
                if (Parent != null)
                    Parent.Children.Add(this);
                position = world;
            }
        }

        public Vector3 lossyScale
        {
            get { return Parent == null ? localScale : Vector3.Scale(Parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return Parent == null ? LocalPosition : Parent.position + Vector3.Scale(Parent.lossyScale, LocalPosition); }
            set
            {
                if (Parent == null)
                {
                    LocalPosition = value;
                    return;
                }
                Vector3 d = value - Parent.position;
                Vector3 s = Parent.lossyScale;
                LocalPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        internal void SetParentKeepLocal(Transform value)
        {
            Parent = value;
            if (value != null)
                value.Children.Add(this);
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds;

        // A blank sprite of the given size in world units: the host's placeholder art.
        public Sprite(float width, float height)
        {
            bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(width, height, 0));
        }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;

        internal virtual Vector3 LocalSize { get { return new Vector3(0, 0, 0); } }

        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(LocalSize, transform.lossyScale);
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);

        internal override Vector3 LocalSize { get { return sprite == null ? new Vector3(0, 0, 0) : sprite.bounds.size; } }
    }

    /// <summary>
    /// The bounds of a MeshRenderer are always zero in size in this stub, whereas Unity gives the
    /// bounds of the mesh.
    /// </summary>
    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        // There is no sound device: playing only marks the source as playing.
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> Bools = new Dictionary<string, bool>();
        private List<KeyValuePair<string, KeyValuePair<float, string>>> ClipEvents = new List<KeyValuePair<string, KeyValuePair<float, string>>>();

        // Host-facing: when the bool turns true, after the given seconds the message is sent to this object,
        // as an animation clip's event does in Unity.
        public void AddClipEvent(string boolName, float seconds, string message)
        {
            ClipEvents.Add(new KeyValuePair<string, KeyValuePair<float, string>>(boolName, new KeyValuePair<float, string>(seconds, message)));
        }

        public bool GetBool(string boolName)
        {
            bool value;
            return Bools.TryGetValue(boolName, out value) && value;
        }

        public void SetBool(string boolName, bool value)
        {
            bool was = GetBool(boolName);
            Bools[boolName] = value;
            if (was == value)
                return;
            if (!value)
            {
                Engine.CancelClipEvents(this, boolName);
                return;
            }
            foreach (KeyValuePair<string, KeyValuePair<float, string>> e in ClipEvents)
                if (e.Key == boolName)
                    Engine.ScheduleClipEvent(this, boolName, e.Value.Key, e.Value.Value);
        }

        internal override Component CopyPart()
        {
            Animator copy = (Animator)MemberwiseClone();
            copy.Bools = new Dictionary<string, bool>(Bools);
            copy.ClipEvents = new List<KeyValuePair<string, KeyValuePair<float, string>>>(ClipEvents);
            return copy;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    // Type only: there is no physics simulation, so OnCollisionEnter is never raised.
    public class Collision
    {
    }

    public static class Physics2D
    {
        // The first active collider whose object's sprite bounds hold the point.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (GameObject go in Engine.SceneObjects)
            {
                Collider2D c = go.GetComponent<Collider2D>();
                SpriteRenderer r = go.GetComponent<SpriteRenderer>();
                if (c == null || r == null || !c.enabled || !go.activeInHierarchy)
                    continue;
                Bounds b = r.bounds;
                if (Math.Abs(point.x - b.center.x) <= b.size.x / 2 && Math.Abs(point.y - b.center.y) <= b.size.y / 2)
                    return c;
            }
            return null;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public float aspect { get { return Engine.ScreenWidth / (float)Engine.ScreenHeight; } }

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (p.x / Engine.ScreenWidth - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (p.y / Engine.ScreenHeight - 0.5f) * 2 * orthographicSize,
                c.z + p.z);
        }
    }
}
