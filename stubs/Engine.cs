// Stand-in for the Unity engine's object model and player loop: objects, components, the life cycle
// (Awake, Start, FixedUpdate, Update, OnApplicationQuit, OnDestroy), coroutines and time. EngineHost is the
// host-side part that runs frames in place of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null check; Unity also gives false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.Componentes.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        bool activo = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Agregar(transform);
        }

        public Transform transform { get; }
        public bool activeSelf => activo;
        public bool activeInHierarchy => activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activo == value) return;
            activo = value;
            // Activation only calls Awake on what has not woken yet; no OnEnable or OnDisable is
            // sent, unlike Unity, and setting enabled sends none either.
            if (activeInHierarchy) EngineHost.Despertar(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Agregar(c);
            if (activeInHierarchy) EngineHost.Despertar(c);
            return c;
        }

        void Agregar(Component c)
        {
            c.gameObject = this;
            // Copied once, so renaming the GameObject later does not rename its components, unlike
            // Unity.
            c.name = name;
            components.Add(c);
            EngineHost.Componentes.Add(c);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class
        {
            if (!includeInactive && !activeInHierarchy) return null;
            var c = GetComponent<T>();
            if (c != null) return c;
            foreach (var hijo in transform.hijos)
            {
                c = hijo.gameObject.GetComponentInChildren<T>(includeInactive);
                if (c != null) return c;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool despierto, iniciado;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class => gameObject.GetComponentInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            EngineHost.Corrutinas.Add(c);
            c.Avanzar();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = EngineHost.Metodo(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// A fixed 0.02 per frame, unlike Unity's measured frame time, so Time.time is always the
        /// frame count times 0.02.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float segundos;
        public WaitForSeconds(float seconds) { segundos = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class Coroutine
    {
        readonly MonoBehaviour dueno;
        readonly Stack<IEnumerator> pila = new();
        int frameEspera;
        float tiempoEspera;
        internal bool finDeFrame, terminada;

        internal Coroutine(MonoBehaviour dueno, IEnumerator routine)
        {
            this.dueno = dueno;
            pila.Push(routine);
        }

        internal bool Lista => !finDeFrame && Time.frameCount >= frameEspera && Time.time >= tiempoEspera - 1e-4f;
        internal bool Viva => !terminada && dueno.gameObject.activeInHierarchy;

        // Runs the routine to its next yield; a yielded IEnumerator runs nested at once.
        internal void Avanzar()
        {
            finDeFrame = false;
            while (pila.Count > 0)
            {
                var e = pila.Peek();
                if (!e.MoveNext()) { pila.Pop(); continue; }
                switch (e.Current)
                {
                    case IEnumerator anidada: pila.Push(anidada); continue;
                    case WaitForSeconds w: tiempoEspera = Time.time + w.segundos; frameEspera = Time.frameCount + 1; return;
                    case WaitForEndOfFrame: finDeFrame = true; return;
                    default: frameEspera = Time.frameCount + 1; return;
                }
            }
            terminada = true;
        }
    }

    /// <summary>Host side: runs frames as the engine's player loop would, and ends the run.</summary>
    public static class EngineHost
    {
        internal static readonly List<Component> Componentes = new();
        internal static readonly List<Coroutine> Corrutinas = new();
        static readonly Dictionary<(Type, string), MethodInfo> metodos = new();

        /// <summary>Unloads the scene: OnDestroy on what woke, then forgets every object and coroutine
        /// and sets the clock back to zero.</summary>
        public static void Reset()
        {
            foreach (var c in Componentes.ToArray()) if (c.despierto) Llamar(c, "OnDestroy");
            Componentes.Clear();
            Corrutinas.Clear();
            Time.frameCount = 0;
            Time.time = 0;
        }

        internal static MethodInfo Metodo(Type t, string nombre)
        {
            if (metodos.TryGetValue((t, nombre), out var m)) return m;
            for (var b = t; m == null && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                m = b.GetMethod(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return metodos[(t, nombre)] = m;
        }

        static void Llamar(Component c, string nombre)
        {
            if (c is MonoBehaviour) Metodo(c.GetType(), nombre)?.Invoke(c, null);
        }

        internal static void Despertar(GameObject go)
        {
            foreach (var c in go.components.ToArray()) Despertar(c);
            foreach (var hijo in go.transform.hijos.ToArray())
                if (hijo.gameObject.activeSelf) Despertar(hijo.gameObject);
        }

        internal static void Despertar(Component c)
        {
            if (c.despierto) return;
            c.despierto = true;
            Llamar(c, "Awake");
        }

        static IEnumerable<MonoBehaviour> Activos() =>
            Componentes.OfType<MonoBehaviour>().Where(b => b.enabled && b.despierto && b.gameObject.activeInHierarchy).ToArray();

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) RunFrame();
        }

        static void RunFrame()
        {
            Time.frameCount++;
            Time.time = Time.frameCount * Time.deltaTime;
            foreach (var b in Activos())
                if (!b.iniciado && b.enabled && b.gameObject.activeInHierarchy) { b.iniciado = true; Llamar(b, "Start"); }
            // FixedUpdate runs exactly once per frame here; Unity runs it zero or more times
            // depending on elapsed time.
            foreach (var b in Activos()) if (b.iniciado) Llamar(b, "FixedUpdate");
            foreach (var b in Activos()) if (b.iniciado) Llamar(b, "Update");
            Corrutinas.RemoveAll(c => !c.Viva);
            foreach (var c in Corrutinas.ToArray()) if (c.Viva && c.Lista) c.Avanzar();
            foreach (var c in Corrutinas.ToArray()) if (c.Viva && c.finDeFrame) c.Avanzar();
            Corrutinas.RemoveAll(c => !c.Viva);
        }

        public static void Quit()
        {
            // Only OnApplicationQuit is sent; the OnDisable and OnDestroy that Unity sends after
            // it on quitting do not come, and OnDestroy comes only from Reset.
            foreach (var b in Activos()) Llamar(b, "OnApplicationQuit");
        }
    }
}
