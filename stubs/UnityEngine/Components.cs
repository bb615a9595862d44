// Stand-in for the game engine's built-in components: they keep the state the game's scripts set
// and read. Nothing is drawn, played or simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        public void SetPropertyBlock(MaterialPropertyBlock properties) { properties.CopyTo(block); }
        public void GetPropertyBlock(MaterialPropertyBlock dest) { block.CopyTo(dest); }
    }

    public class SpriteRenderer : Renderer { public Sprite sprite; }

    public class MeshRenderer : Renderer { }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }

        internal void CopyTo(MaterialPropertyBlock target)
        {
            target.colors.Clear();
            foreach (var p in colors) target.colors[p.Key] = p.Value;
        }
    }

    // The sound device stands in: a source keeps the clip it last played, and every clip played
    // waits in played until the host empties it.
    public class AudioSource : Behaviour
    {
        public static readonly List<AudioClip> played = new List<AudioClip>();
        public AudioClip lastPlayed { get; private set; }
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; played.Add(clip); }
    }

    public class Animator : Behaviour
    {
        // Host hooks: the state the animator rests in, how long a played state lasts (lengths
        // for a state of its own length), and the animation events (a state's method, sent to the
        // object when the state plays); the parameters and the current state are read back.
        public string defaultState = "Idle";
        public float stateLength = 0.5f;
        public readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        public readonly Dictionary<string, string> events = new Dictionary<string, string>();
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        string playing, pending;
        float playedAt;

        // The state starts at the animator's next update.
        public void Play(string stateName)
        {
            pending = stateName;
            string method;
            if (events.TryGetValue(stateName, out method)) gameObject.SendMessage(method);
        }

        // The engine updates every animator after the scripts' Update.
        public void Update(float deltaTime)
        {
            if (pending == null) return;
            playing = pending;
            pending = null;
            playedAt = Time.time;
        }

        float Length(string state) { float length; return lengths.TryGetValue(state, out length) ? length : stateLength; }

        public void SetBool(string name, bool value) { parameters[name] = value ? 1f : 0f; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = 1f; }
        public bool GetBool(string name) { return GetFloat(name) != 0f; }
        public float GetFloat(string name) { float v; parameters.TryGetValue(name, out v); return v; }

        // A played state goes back to the default state after its length.
        public string currentState
        {
            get
            {
                if (playing != null && Time.time - playedAt >= Length(playing)) playing = null;
                return playing ?? defaultState;
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(currentState, Length(currentState)); }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        public AnimatorStateInfo(string state, float length) { this.state = state; this.length = length; }
        public float length { get; }
        public bool IsName(string name) { return state == name; }
    }

    public class Collider2D : Behaviour { public bool isTrigger; }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Rigidbody2D : Component { public Vector2 velocity; }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying; } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] float alphaValue = 1f;
        public float alpha { get { return alphaValue; } set { alphaValue = Math.Clamp(value, 0f, 1f); } }
    }
}
