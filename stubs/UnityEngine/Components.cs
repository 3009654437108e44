// Stand-in for the Unity engine (UnityEngine): camera, animator, audio, renderers, meshes and blank art.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // The active, enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                return Scene.objects.Where(o => !o.destroyed && o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.camera).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        float tanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float aspect { get { return (float)Screen.width / Screen.height; } }

        Vector3 ViewPoint(Vector3 screen)
        {
            float x = (2 * screen.x / Screen.width - 1) * tanHalf * aspect;
            float y = (2 * screen.y / Screen.height - 1) * tanHalf;
            return new Vector3(x, y, 1);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.rotation * ViewPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * (ViewPoint(position) * position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float x = local.x / (local.z * tanHalf * aspect), y = local.y / (local.z * tanHalf);
            return new Vector3((x + 1) / 2 * Screen.width, (y + 1) / 2 * Screen.height, local.z);
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    public enum AvatarTarget
    {
        Root,
        Body,
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand
    }

    public struct MatchTargetWeightMask
    {
        public Vector3 positionXYZWeight;
        public float rotationWeight;

        public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight)
        {
            this.positionXYZWeight = positionXYZWeight;
            this.rotationWeight = rotationWeight;
        }
    }

    // Parameters and states only: it plays no clips; the host sets the state with Play.
    public class Animator : Behaviour
    {
        public float speed = 1;
        public int layerCount = 1;
        public float lookAtWeight;
        public Vector3 matchPosition;
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        Dictionary<int, int> states = new Dictionary<int, int>();
        Dictionary<int, float> weights = new Dictionary<int, float>();

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name)
            {
                h = (h ^ c) * 16777619;
            }
            return (int)h;
        }

        /// <summary>
        /// The state is set at once, so GetCurrentAnimatorStateInfo sees it in the same frame;
        /// Unity applies Play only at the animator's next update.
        /// </summary>
        public void Play(string stateName, int layer = 0) { states[layer] = StringToHash(stateName); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            int hash;
            states.TryGetValue(layerIndex, out hash);
            return new AnimatorStateInfo { nameHash = hash };
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0; }
        public void SetLayerWeight(int layerIndex, float weight) { weights[layerIndex] = weight; }
        public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
        /// <summary>
        /// This is always false in this stub, unlike Unity, which reports true while a layer is
        /// blending between states.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }

        /// <summary>
        /// Only the position is kept. The rotation, body part, mask and times are ignored, unlike
        /// Unity, which moves that body part toward the target over the given span.
        /// </summary>
        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime)
        {
            this.matchPosition = matchPosition;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Here length is a settable field, unlike Unity, where AudioClip.length is read-only and
        /// comes from the clip's data.
        /// </summary>
        public float length;
    }

    // Plays from Play until the clip's length has passed (in real time) or Stop; loop keeps it on.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;
        [NonSerialized] bool playing;
        [NonSerialized] float playStart;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.realtimeSinceStartup - playStart < clip.length); }
        }

        public void Play()
        {
            playing = true;
            playStart = Time.realtimeSinceStartup;
        }

        public void Stop() { playing = false; }

        internal override void EngineAwake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        [NonSerialized] bool instanced;

        // As in Unity, the first use of materials gives this renderer its own copies.
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    sharedMaterials = sharedMaterials.Select(m => m == null ? null : (Material)Instantiate(m)).ToArray();
                    instanced = true;
                }
                return sharedMaterials;
            }
            set
            {
                sharedMaterials = value;
                instanced = true;
            }
        }

        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set { materials = new[] { value }; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public float startWidth;
        public float endWidth;

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        List<int[]> submeshes = new List<int[]> { new int[0] };

        public int subMeshCount
        {
            get { return submeshes.Count; }
            set
            {
                while (submeshes.Count < value)
                {
                    submeshes.Add(new int[0]);
                }
                submeshes.RemoveRange(value, submeshes.Count - value);
            }
        }

        public int[] triangles
        {
            get { return submeshes.SelectMany(s => s).ToArray(); }
            set { submeshes = new List<int[]> { value }; }
        }

        public int[] GetTriangles(int submesh) { return submeshes[submesh]; }
        public void SetTriangles(int[] triangles, int submesh) { submeshes[submesh] = triangles; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        /// <summary>
        /// This returns the shared mesh itself, unlike Unity, whose MeshFilter.mesh gives the
        /// filter its own copy on first use.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }
}
