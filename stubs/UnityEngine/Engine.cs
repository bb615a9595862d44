// Stand-in for the game engine's own loop, not engine API: the host runs frames, registers scene
// builders and prefabs, says when objects touch (there is no physics), clicks buttons and moves
// the pointer: what the event system delivers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<Collider2D[]> contacts = new List<Collider2D[]>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string activeScene = "", pendingScene;
        static bool building;
        static int frameCount;

        // The last exception a script threw; the engine logs it and goes on, as the real one does.
        public static Exception lastException;

        public static void RunFrame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            StartNew();
            // FixedUpdate runs exactly once per frame whenever timeScale is above zero, unlike
            // Unity, where it runs on a fixed timestep and so may run zero or several times in one
            // frame.
            if (Time.timeScale > 0)
            {
                ForEachScript(m => m.started, m => Send(m, "FixedUpdate"));
                Stay();
            }
            ForEachScript(m => m.started, m => Send(m, "Update"));
            foreach (var c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.frame < frameCount && Time.time >= c.until) Step(c);
            foreach (var a in Object.FindObjectsOfType<Animator>()) a.Update(Time.deltaTime);
            ForEachScript(m => m.started, m => Send(m, "LateUpdate"));

            var due = doomed.FindAll(d => d.Value <= Time.time);
            doomed.RemoveAll(d => d.Value <= Time.time);
            foreach (var d in due) DestroyNow(d.Key);
            Input.EndFrame();
            if (pendingScene != null) SwitchScene();
        }

        // A new script starts before any input of the frame can reach it.
        static void StartNew() { ForEachScript(m => !m.started, m => { m.started = true; Send(m, "Start"); }); }

        static void ForEachScript(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
        {
            for (int i = 0; i < live.Count; i++)
                foreach (var c in live[i].components.ToArray())
                    if (c is MonoBehaviour m && m.awoken && !m.destroyed && m.isActiveAndEnabled && when(m)) act(m);
        }

        // A scene builder makes what the engine's scene file would hold.
        public static void Scene(string name, Action build) { scenes[name] = build; }

        // Builds a template that never runs; with a path, Resources.Load finds it there.
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            bool was = building;
            building = true;
            GameObject root;
            try { root = build(); } finally { building = was; }
            MarkTemplate(root);
            if (path != null) Resources.prefabs[path] = root;
            return root;
        }

        static void MarkTemplate(GameObject go)
        {
            go.template = true;
            live.Remove(go);
            foreach (var child in go.transform.children) MarkTemplate(child.gameObject);
        }

        // Non-persistent objects go, the builder runs, then all of it wakes as a loaded scene does.
        static void SwitchScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var go in live.ToArray())
                if (go.transform.parent == null && !go.persistent) DestroyNow(go);
            activeScene = name;
            int first = live.Count;
            building = true;
            try { scenes[name](); } finally { building = false; }
            foreach (var go in live.GetRange(first, live.Count - first))
                if (go.transform.parent == null && go.active) Activate(go, true);
        }

        // The player starts (or stops) touching b: trigger messages where either collider is a
        // trigger, collision messages otherwise, as the physics engine would send them.
        public static void Touch(GameObject a, GameObject b, bool enter = true)
        {
            var ca = a.GetComponent<Collider2D>();
            foreach (var cb in b.GetComponents<Collider2D>())
            {
                int index = contacts.FindIndex(p => p[0] == ca && p[1] == cb);
                if (enter ? index >= 0 || !ca.isActiveAndEnabled || !cb.isActiveAndEnabled : index < 0) continue;
                if (enter) contacts.Add(new[] { ca, cb }); else contacts.RemoveAt(index);
                bool trigger = ca.isTrigger || cb.isTrigger;
                string message = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter2D" : "Exit2D");
                a.SendMessage(message, trigger ? (object)cb : new Collision2D(cb));
                b.SendMessage(message, trigger ? (object)ca : new Collision2D(ca));
            }
        }

        /// <summary>
        /// Only OnTriggerStay2D is sent for ongoing contacts, unlike Unity, which also sends
        /// OnCollisionStay2D each physics step for touching pairs where neither collider is a
        /// trigger.
        /// </summary>
        static void Stay()
        {
            contacts.RemoveAll(p => p[0] == null || p[1] == null);
            foreach (var p in contacts.ToArray())
                if ((p[0].isTrigger || p[1].isTrigger) && p[0].isActiveAndEnabled && p[1].isActiveAndEnabled)
                {
                    p[0].gameObject.SendMessage("OnTriggerStay2D", p[1]);
                    p[1].gameObject.SendMessage("OnTriggerStay2D", p[0]);
                }
        }

        // What a pointer click on the button does.
        public static void Click(Button button)
        {
            StartNew();
            if (button.interactable && button.isActiveAndEnabled) button.onClick.Invoke();
        }

        // What the event system delivers to an active object: the pointer enters or leaves it.
        public static void Pointer(GameObject go, bool enter)
        {
            StartNew();
            foreach (var trigger in go.GetComponents<EventTrigger>())
                if (trigger.isActiveAndEnabled)
                {
                    if (enter) trigger.OnPointerEnter(new PointerEventData(EventSystem.current));
                    else trigger.pointerExit.Invoke();
                }
        }

        public static void Select(GameObject go)
        {
            StartNew();
            EventSystem.current.SetSelectedGameObject(go);
        }

        // The pointer drags an active object from one screen point to another.
        public static void Drag(GameObject go, Vector2 from, Vector2 to)
        {
            StartNew();
            if (!go.activeInHierarchy) return;
            foreach (var handler in go.GetComponents<IBeginDragHandler>()) handler.OnBeginDrag(new PointerEventData(EventSystem.current) { position = from });
            foreach (var handler in go.GetComponents<IDragHandler>()) handler.OnDrag(new PointerEventData(EventSystem.current) { position = to });
        }

        // A live object by name, the active one first.
        public static GameObject Find(string name) { return GameObject.Find(name) ?? live.Find(g => g.name == name); }

        // Leaves no object, routine, input or scene behind; prefabs and scene builders stay.
        public static void Reset()
        {
            foreach (var go in live.ToArray())
                if (go.transform.parent == null) Erase(go);
            coroutines.Clear();
            doomed.Clear();
            contacts.Clear();
            activeScene = "";
            pendingScene = null;
            lastException = null;
            AudioSource.played.Clear();
            Time.timeScale = 1f;
            Time.time = 0f;
            Input.Clear();
            Application.quitRequested = false;
        }

        internal static object Send(MonoBehaviour m, string message, object arg = null)
        {
            var method = Method(m.GetType(), message);
            if (method == null) return null;
            try
            {
                object result = method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { arg });
                return result is IEnumerator routine ? StartCoroutine(m, routine) : result;
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            lastException = e;
            Debug.LogError(e);
        }

        // The most derived method of that name, whatever its access.
        static MethodInfo Method(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), mi => mi.Name == name);
            return methods[(type, name)] = found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        // yield return null waits a frame; WaitForSeconds waits scaled time.
        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            // Any yielded value other than WaitForSeconds just waits one frame here, unlike Unity,
            // where yielding a Coroutine waits for that routine to finish and WaitForEndOfFrame or
            // WaitForFixedUpdate wait for those points.
            var wait = c.routine.Current as WaitForSeconds;
            c.frame = frameCount;
            c.until = wait == null ? 0f : Time.time + wait.seconds;
        }

        static void Awaken(MonoBehaviour m)
        {
            m.awoken = true;
            Send(m, "Awake");
            if (m.enabled && m.gameObject.activeInHierarchy) Send(m, "OnEnable");
        }

        // Runs OnEnable or OnDisable (and a first Awake) down the hierarchy; deactivating stops
        // the routines of the scripts it reaches.
        static void Activate(GameObject go, bool on)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed)
                {
                    if (on && !m.awoken) Awaken(m);
                    else if (m.awoken && m.enabled)
                    {
                        if (!on) coroutines.RemoveAll(r => r.owner == m);
                        Send(m, on ? "OnEnable" : "OnDisable");
                    }
                }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.active) Activate(child.gameObject, on);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.active == value) return;
            bool was = go.activeInHierarchy;
            go.active = value;
            if (!go.template && !building && was != go.activeInHierarchy) Activate(go, value);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour m && m.awoken && m.gameObject.activeInHierarchy) Send(m, m.enabled ? "OnEnable" : "OnDisable");
        }

        internal static Component Add(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            Fill(c, 0);
            if (c is MonoBehaviour m && !building && !go.template && go.activeInHierarchy) Awaken(m);
            return c;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>
        /// No OnDestroy message is ever sent here, unlike Unity, which calls OnDestroy on each
        /// script that is destroyed, either on its own or along with its GameObject.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var c = obj as Component;
            if (c != null)
            {
                if (c is MonoBehaviour m && m.awoken && m.isActiveAndEnabled) Send(m, "OnDisable");
                coroutines.RemoveAll(r => r.owner == c);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var go = (GameObject)obj;
            if (go.activeInHierarchy) Activate(go, false);
            go.transform.SetParent(null);
            Erase(go);
        }

        static void Erase(GameObject go)
        {
            go.destroyed = true;
            live.Remove(go);
            foreach (var c in go.components)
            {
                c.destroyed = true;
                coroutines.RemoveAll(r => r.owner == c);
            }
            foreach (var child in go.transform.children) Erase(child.gameObject);
        }

        // Clones the whole hierarchy, points references inside it at the clone's own objects, and
        // wakes the clone at once.
        internal static Object Clone(Object original, Transform parent, Vector3? position)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from)
                    foreach (var f in SerializedFields(from.GetType()))
                        f.SetValue(pair.Value, Copy(f.GetValue(from), map));
            copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (!building && copy.activeInHierarchy) Activate(copy, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
                if (!(c is Transform))
                {
                    var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                    clone.gameObject = copy;
                    copy.components.Add(clone);
                    map[c] = clone;
                }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array)
            {
                var a = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) a.SetValue(Copy(array.GetValue(i), map), i);
                return a;
            }
            if (value is IList list)
            {
                var l = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) l.Add(Copy(item, map));
                return l;
            }
            var data = New(value.GetType());
            foreach (var f in SerializedFields(value.GetType())) f.SetValue(data, Copy(f.GetValue(value), map));
            return data;
        }

        // What the engine's serializer keeps: public or [SerializeField] fields of types it stores.
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Stored(f.FieldType))
                        yield return f;
        }

        static bool Stored(Type t)
        {
            // Arrays of arrays and lists of lists count as stored here, unlike Unity's serializer,
            // which skips jagged arrays and nested lists.
            if (t.IsArray) return Stored(t.GetElementType());
            if (IsList(t)) return Stored(t.GetGenericArguments()[0]);
            // Every value type counts as stored here, while Unity's serializer stores a custom
            // struct only when it is marked [Serializable].
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsData(t);
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool IsData(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && t != typeof(object) && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object New(Type t) { return t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t); }

        // The serializer never leaves a stored string, list, array or [Serializable] class null.
        static void Fill(object target, int depth)
        {
            // Filling stops at a nesting depth of seven, lower than the depth limit of ten that
            // Unity's serializer uses.
            if (depth > 7) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                var t = f.FieldType;
                object value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                    : IsList(t) ? Activator.CreateInstance(t) : IsData(t) ? New(t) : null;
                if (value == null) continue;
                f.SetValue(target, value);
                if (IsData(t)) Fill(value, depth + 1);
            }
        }
    }
}
