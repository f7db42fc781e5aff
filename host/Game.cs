// The start of Zumbiblocks (not part of the game): builds what the Unity editor held, the prefabs and the levels,
// and maps the input settings. The program and the tests both start the game through Game.Setup.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Shared building helpers for the host start-up, used by Items, Match and the level builders
    /// that Setup registers.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// The build order matters: Match.Prefabs runs first because the item guns, throwables and
        /// fortifications read Match.bullet, rocket, grenade, flare, muzzle, clipsound, shell and
        /// Match.constructions. Items.Prefabs comes next because Match.Actors reads Items.hand,
        /// ground and ammo. Levels are registered only after every prefab exists, and level 0 is
        /// loaded last.
        /// </summary>
        public static void Setup()
        {
            Engine.Reset();
            // Each action gets two keys, and KeyCode.None in the second place means the action has
            // a single key.
            Input.Define("Horizontal", KeyCode.D, KeyCode.A);
            Input.Define("Vertical", KeyCode.W, KeyCode.S);
            Input.Define("Sprint", KeyCode.LeftShift, KeyCode.None);
            Input.Define("Jump", KeyCode.Space, KeyCode.None);
            Input.Define("PlaneRot", KeyCode.Q, KeyCode.C);
            Input.Define("Shoot", KeyCode.Mouse0, KeyCode.None);
            Input.Define("Aim", KeyCode.Mouse1, KeyCode.None);
            Input.Define("Reload", KeyCode.R, KeyCode.None);
            Input.Define("Interact", KeyCode.E, KeyCode.None);
            Input.Define("Drop", KeyCode.G, KeyCode.None);
            Match.Prefabs();
            Items.Prefabs();
            Match.Actors();
            Menu.Prefabs();
            // Level numbers are what Engine.LoadLevel takes. Level 0 (Menu.Start) is the one
            // opened at start-up, and Match.Map builds level 1.
            Engine.AddLevel(0, Menu.Start);
            Engine.AddLevel(1, Match.Map);
            Engine.AddLevel(2, Menu.Backdrop);
            Engine.LoadLevel(0);
        }

        /// <summary>
        /// The path is resolved against the assembly's base directory, not the working directory,
        /// so Data("x") gives &lt;base&gt;/Data/x however the program or tests were launched.
        /// </summary>
        public static string Data(string file) { return Path.Combine(AppContext.BaseDirectory, "Data", file); }

        /// <summary>
        /// The parent is attached before localPosition is set, so x, y, z are offsets from the
        /// parent. With a null parent they are world coordinates.
        /// </summary>
        public static GameObject Obj(string name, Transform parent, float x, float y, float z)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }
        public static GameObject Obj(string name) { return Obj(name, null, 0, 0, 0); }

        /// <summary>
        /// Returns the transform of whatever Engine.Prefab gives back, so callers keep adding
        /// components to that object.
        /// </summary>
        public static Transform Prefab(GameObject go) { return Engine.Prefab(go).transform; }

        /// <summary>
        /// The material is named after the object, which gives every placeholder shape its own
        /// distinct material.
        /// </summary>
        public static Renderer Shape(string name, Transform parent, float x, float y, float z)
        {
            Renderer r = Obj(name, parent, x, y, z).AddComponent<Renderer>();
            r.material = new Material(name);
            return r;
        }

        public static BoxCollider Box(string name, Transform parent, float x, float y, float z, float sx, float sy, float sz, int layer)
        {
            GameObject go = Obj(name, parent, x, y, z);
            go.layer = layer;
            BoxCollider b = go.AddComponent<BoxCollider>();
            b.size = new Vector3(sx, sy, sz);
            return b;
        }

        public static Texture Tex(string name, int w, int h) { return new Texture(name, w, h); }
        public static Texture Tex(string name) { return new Texture(name, 32, 32); }
        public static GUISkin Skin(string name) { return new GUISkin(name); }

        /// <summary>
        /// Reuses an existing Animation, so repeated calls on one object add up. Names that are
        /// empty, null, the literal "null" or already present are skipped. For example, guns 1 to 3
        /// all pass "rifle_idle", and the chest ends up with that clip only once.
        /// </summary>
        public static Animation Clips(GameObject go, params string[] names)
        {
            Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
            foreach (string n in names)
                if (!string.IsNullOrEmpty(n) && n != "null" && a[n] == null) a.AddClip(n, 1);
            return a;
        }
    }
}
