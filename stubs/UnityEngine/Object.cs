// A plain stand-in for the Unity engine (not Unity itself): the scene's objects and components,
// only the members the game calls, and what the host must set.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object objObject)
        {
            return objObject != null;
        }

        /// <summary>
        /// Clones a GameObject with its transform, renderer, material and rigidbody, at the root of
        /// the scene.
        /// </summary>
        public static Object Instantiate(Object objOriginal, Vector3 vc3Position, Quaternion quaRotation)
        {
            GameObject gobOriginal = (GameObject)objOriginal;
            GameObject gobClone = new GameObject(gobOriginal.name + "(Clone)");
            gobClone.tag = gobOriginal.tag;
            gobClone.transform.position = vc3Position;
            gobClone.transform.rotation = quaRotation;
            gobClone.transform.localScale = gobOriginal.transform.localScale;
            if (gobOriginal.renderer)
            {
                Renderer rndClone = gobClone.AddComponent<Renderer>();
                rndClone.enabled = gobOriginal.renderer.enabled;
                rndClone.material.mainTexture = gobOriginal.renderer.material.mainTexture;
                rndClone.material.mainTextureOffset = gobOriginal.renderer.material.mainTextureOffset;
            }
            if (gobOriginal.rigidbody)
            {
                gobClone.AddComponent<Rigidbody>().useGravity = gobOriginal.rigidbody.useGravity;
            }
            return gobClone;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Every object of the loaded scene; the host clears it when it loads a new one.
        /// </summary>
        public static readonly List<GameObject> sceneObjects = new List<GameObject>();

        private readonly List<Component> components = new List<Component>();
        private bool blnActiveSelf = true;
        public string tag = "Untagged";

        public GameObject(string strName)
        {
            name = strName;
            transform = AddComponent<Transform>();
            sceneObjects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public bool activeInHierarchy
        {
            get { return blnActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool blnValue)
        {
            blnActiveSelf = blnValue;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T objComponent = new T();
            objComponent.gameObject = this;
            components.Add(objComponent);
            return objComponent;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string strName)
        {
            return sceneObjects.FirstOrDefault(gob => gob.name == strName && gob.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string strTag)
        {
            return sceneObjects.Where(gob => gob.tag == strTag && gob.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        private readonly List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();

        /// <summary>
        /// Runs the routine to its first yield; a WaitForSeconds holds it until that time is over.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds objWait = routine.Current as WaitForSeconds;
                coroutines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (objWait == null ? 0 : objWait.seconds)));
            }
        }

        /// <summary>
        /// The host's part, once a frame after Update: resumes each routine whose wait is over.
        /// </summary>
        public void RunCoroutines()
        {
            List<KeyValuePair<IEnumerator, float>> due = coroutines.Where(c => c.Value < Time.time).ToList();
            coroutines.RemoveAll(due.Contains);
            foreach (KeyValuePair<IEnumerator, float> c in due)
            {
                StartCoroutine(c.Key);
            }
        }
    }

    /// <summary>
    /// Position through the parent's position; parents are neither rotated nor scaled here.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform trnParent;
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return trnParent; }
            set
            {
                if (trnParent != null)
                {
                    trnParent.children.Remove(this);
                }
                trnParent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void Translate(Vector3 vc3Translation)
        {
            position = position + vc3Translation;
        }

        public void Rotate(float fltX, float fltY, float fltZ)
        {
            rotation = Quaternion.Euler(rotation.eulerAngles.x + fltX, rotation.eulerAngles.y + fltY, rotation.eulerAngles.z + fltZ);
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    /// <summary>
    /// A unit box: its bounds are centred on the position and sized by the local scale.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.localScale); }
        }
    }

    public class Material
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>
    /// The host advances time once a frame and stops a clip that is not looping at its end.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        public float time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// A force is taken as pushing a unit mass for one step.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector3 vc3Force)
        {
            velocity = velocity + vc3Force * Time.deltaTime;
        }
    }

    /// <summary>
    /// Orthographic, one world unit a screen pixel, looking along +z.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main;

        public Ray ScreenPointToRay(Vector3 vc3ScreenPoint)
        {
            return new Ray(new Vector3(vc3ScreenPoint.x, vc3ScreenPoint.y, transform.position.z), new Vector3(0, 0, 1));
        }
    }
}
