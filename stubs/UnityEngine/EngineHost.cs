// The host controls of the Unity stand-in (used only by the example and the tests): they do the
// engine's part. Step a frame or run for some seconds, set the pointer and press or release its
// button, set the screen size, send a message as the engine would (contacts, animation events).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 30f;
        static bool pendingDown, pendingUp;
        static GameObject mouseTarget;

        public static IReadOnlyList<Exception> Errors { get { return Engine.Errors; } }

        // Forgets every object and all engine state, for a fresh scene.
        public static void Reset()
        {
            Engine.Clear();
            EventSystem.Forget();
            Application.OpenedUrls.Clear();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.held = Input.down = Input.up = false;
            Input.mousePosition = Vector3.zero;
            pendingDown = pendingUp = false;
            mouseTarget = null;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
            foreach (Canvas c in Object.FindObjectsOfType<Canvas>())
                c.FitScreen();
        }

        public static void SetNetwork(bool reachable)
        {
            Application.internetReachability = reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        }

        public static void MovePointer(Vector2 screenPosition)
        {
            Input.mousePosition = screenPosition;
        }

        public static void MovePointerToWorld(Vector3 worldPosition)
        {
            MovePointer(Camera.main.WorldToScreenPoint(worldPosition));
        }

        public static void Press()
        {
            pendingDown = true;
        }

        public static void Release()
        {
            pendingUp = true;
        }

        // Sends a message by name to every script of an object, as the engine does for contacts
        // (OnCollisionEnter2D, OnTriggerEnter2D...), animation events and application pauses.
        public static void SendMessage(GameObject target, string message, params object[] args)
        {
            Engine.SendToObject(target, message, args);
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
                Step();
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
                Step();
        }

        public static void Step()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = pendingDown;
            Input.up = pendingUp;
            if (pendingDown)
                Input.held = true;
            if (pendingUp)
                Input.held = false;
            pendingDown = pendingUp = false;

            Engine.RunStarts();
            EventSystem.Process(Input.down, Input.up);
            SendMouseEvents();
            Engine.RunUpdates("Update");
            Engine.RunInvokes();
            Engine.RunCoroutines(false);
            Engine.RunUpdates("LateUpdate");
            SendVisibility();
            Engine.RunCoroutines(true);
            Engine.RunDestroys();
            Input.down = Input.up = false;
        }

        static void SendMouseEvents()
        {
            Camera cam = Camera.main;
            if (cam == null)
                return;
            if (Input.down)
            {
                Collider2D hit = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
                mouseTarget = hit == null ? null : hit.gameObject;
                if (mouseTarget != null)
                    Engine.SendToObject(mouseTarget, "OnMouseDown");
            }
            else if (Input.held && mouseTarget != null)
            {
                Engine.SendToObject(mouseTarget, "OnMouseDrag");
            }
            if (Input.up && mouseTarget != null)
            {
                GameObject target = mouseTarget;
                mouseTarget = null;
                Engine.SendToObject(target, "OnMouseUp");
            }
        }

        // As in Unity, a renderer is visible when any enabled camera sees it (a menu camera too).
        static void SendVisibility()
        {
            Camera[] cams = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
            if (cams.Length == 0)
                return;
            foreach (Renderer r in Engine.Objects.ToArray().SelectMany(go => go.GetComponents<Renderer>()).ToArray())
            {
                if (r.destroyed)
                    continue;
                SpriteRenderer sr = r as SpriteRenderer;
                Bounds b = r.bounds;
                bool visible = r.enabled && r.gameObject.activeInHierarchy && (sr == null || sr.sprite != null) && cams.Any(cam => Sees(cam, b));
                if (visible != r.wasVisible)
                {
                    r.wasVisible = visible;
                    Engine.SendToObject(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }
        }

        static bool Sees(Camera cam, Bounds b)
        {
            Vector3 min = cam.ViewportToWorldPoint(Vector3.zero), max = cam.ViewportToWorldPoint(Vector3.one);
            return b.max.x >= min.x && b.min.x <= max.x && b.max.y >= min.y && b.min.y <= max.y;
        }
    }
}
