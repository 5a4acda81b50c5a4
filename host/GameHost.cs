// The start: does Unity's part. It registers the scenes in build order, loads the first one,
// runs frames of 1/30 s and routes the typed commands to the scene's objects. No game rule lives here.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// GameHost drives the game from typed commands, and each public entry point does its work on
    /// the engine's main thread through Engine.MainThread. Start resets the engine, registers the
    /// scenes and loads the first one. Run splits a line into a verb and the rest as its argument,
    /// sends the matching click, pointer, key, slider or trigger event to an object found by name,
    /// and then advances time through Frames. Frames waits for background work before every step of
    /// FrameTime and stops early once a quit is requested. Bad input is reported through Engine.Log
    /// with an "error:" prefix instead of being thrown.
    /// </summary>
    public class GameHost
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>
        /// Frames checks this before every step, so no frame runs after a quit request.
        /// </summary>
        public bool Quit { get { return Engine.QuitRequested; } }

        public void Start()
        {
            Engine.MainThread(() =>
            {
                Engine.Reset();
                Scenes.Register();
                // Build index 0 is the first scene Scenes.Register adds.
                Engine.LoadNow(0);
                // One step, so the loaded scene has run a frame before any command arrives.
                Engine.Step(FrameTime);
            });
        }

        /// <summary>Runs frames; before each, the server calls running off the main thread, and what the game
        /// continues from them, get the time they need.</summary>
        public void Frames(int count)
        {
            Engine.MainThread(() =>
            {
                for (int i = 0; i < count && !Quit; i++)
                {
                    // This runs before each step, so work started off the main thread can finish
                    // first.
                    Engine.WaitForBackgroundWork(5000);
                    Engine.Step(FrameTime);
                }
            });
        }

        /// <summary>Runs one typed command, then at least one frame.</summary>
        public void Run(string line) { Engine.MainThread(() => Command(line)); }

        void Command(string line)
        {
            // A count of 2 keeps everything after the verb as one argument. For example, "slide
            // Music Volume 0.5" gives "slide" and "Music Volume 0.5".
            var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank line does nothing and does not advance time.
            if (parts.Length == 0) return;
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            // Every command except quit runs at least this one frame, even after an error.
            int frames = 1;
            switch (parts[0])
            {
                case "click": Click(arg); break;
                case "press": Pointer<IPointerDownHandler>(arg, (h, e) => h.OnPointerDown(e)); break;
                case "release": Pointer<IPointerUpHandler>(arg, (h, e) => h.OnPointerUp(e)); break;
                case "enter": Pointer<IPointerEnterHandler>(arg, (h, e) => h.OnPointerEnter(e)); break;
                case "exit": Pointer<IPointerExitHandler>(arg, (h, e) => h.OnPointerExit(e)); break;
                case "slide": Slide(arg); break;
                case "trigger": Trigger(arg); break;
                case "key":
                    KeyCode key;
                    if (Enum.TryParse(arg, out key)) Input.Press(key); else Engine.Log("error: unknown key " + arg);
                    break;
                case "wait":
                    float seconds;
                    // Seconds become whole frames, rounded up. For 0.1 s, 0.1 / (1/30) is about
                    // 3.0000002; subtracting 0.001 keeps float error from making that 4. Zero or
                    // negative values still give 1 frame.
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001));
                    else Engine.Log("error: wait takes seconds");
                    break;
                case "show": Show(); break;
                case "pause": Engine.Pause(true); break;
                case "resume": Engine.Pause(false); break;
                // The return skips Frames, so no frame runs after quitting.
                case "quit": Engine.Quit(); return;
                default: Engine.Log("error: unknown command " + parts[0]); break;
            }
            Frames(frames);
        }

        static GameObject Target(string name)
        {
            // GameObject.Find sees only active objects, so a hidden object counts as missing.
            var g = GameObject.Find(name);
            if (g == null) Engine.Log("error: no active object " + name);
            return g;
        }

        static void Click(string name)
        {
            var g = Target(name);
            if (g == null) return;
            var handlers = g.GetComponents<IPointerClickHandler>();
            // Without a uGUI click handler, the object gets NGUI's message-style OnClick instead.
            if (handlers.Length == 0) g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            foreach (var h in handlers) h.OnPointerClick(new PointerEventData(EventSystem.current));
        }

        static void Pointer<T>(string name, Action<T, PointerEventData> send)
        {
            var g = Target(name);
            if (g == null) return;
            // Every pointer event reports screen position zero.
            var data = new PointerEventData(EventSystem.current) { position = Vector2.zero, pressPosition = Vector2.zero };
            foreach (var h in g.GetComponents<T>()) send(h, data);
        }

        /// <summary>A drag on the uGUI slider NAME to VALUE: its value (kept in its range) calls its onValueChanged.</summary>
        static void Slide(string arg)
        {
            // The value is the last word, so a slider name may contain spaces. For example, "Music
            // Volume 0.5" gives the name "Music Volume" and the value 0.5.
            int at = arg.LastIndexOf(' ');
            float value;
            if (at < 0 || !float.TryParse(arg.Substring(at + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                Engine.Log("error: slide takes a name and a value");
                return;
            }
            var g = Target(arg.Substring(0, at).Trim());
            var slider = g == null ? null : g.GetComponent<UnityEngine.UI.Slider>();
            if (g != null && slider == null) Engine.Log("error: no slider on " + g.name);
            // An inactive or non-interactable slider is left unchanged, as a real drag would leave
            // it.
            if (slider != null && slider.IsActive() && slider.IsInteractable()) slider.value = value;
        }

        /// <summary>Unity's physics as the player (tagged Player) walks into the trigger NAME: the trigger's
        /// components get OnTriggerEnter with the player's collider.</summary>
        static void Trigger(string name)
        {
            var g = Target(name);
            if (g == null) return;
            // Only an active object tagged Player is found.
            var player = GameObject.FindGameObjectWithTag("Player");
            var collider = player == null ? null : player.GetComponent<Collider>();
            var trigger = g.GetComponent<Collider>();
            // The player's collider is checked first, so a missing player hides any trigger error.
            if (collider == null) Engine.Log("error: no active player with a collider");
            else if (trigger == null || !trigger.isTrigger) Engine.Log("error: no trigger collider on " + name);
            else g.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
        }

        static void Show()
        {
            Engine.Log("scene: " + SceneManager.GetActiveScene().name);
            // This snapshot is taken of active roots only, so inactive ones and their children are
            // not listed.
            foreach (var g in Engine.Roots().Where(r => r.activeInHierarchy).ToList())
                foreach (var t in g.GetComponentsInChildren<Transform>())
                {
                    var o = t.gameObject;
                    foreach (var label in o.GetComponents<UILabel>().Where(l => l.enabled))
                        Engine.Log("label " + o.name + ": " + label.text);
                    foreach (var text in o.GetComponents<UnityEngine.UI.Text>().Where(l => l.enabled))
                        Engine.Log("label " + o.name + ": " + text.text);
                    // A sprite counts as a bar only when it is partly filled. For example, a fill
                    // of 0.456 is logged as "0.46", and a full sprite is not logged.
                    var bars = o.GetComponents<UIProgressBar>().Where(b => b.enabled).Select(b => b.value)
                        .Concat(o.GetComponents<UnityEngine.UI.Slider>().Where(b => b.enabled).Select(b => b.value))
                        .Concat(o.GetComponents<UIBasicSprite>().Where(b => b.enabled && b.fillAmount < 1f).Select(b => b.fillAmount));
                    foreach (var value in bars)
                        Engine.Log("bar " + o.name + ": " + value.ToString("0.00", CultureInfo.InvariantCulture));
                    var ngui = o.GetComponents<UIButton>().Where(b => b.enabled).ToList();
                    var ugui = o.GetComponents<UnityEngine.UI.Button>().Where(b => b.enabled).ToList();
                    // A button is marked "(disabled)" only when none of its enabled NGUI buttons
                    // is isEnabled and none of its uGUI buttons is interactable.
                    if (ngui.Count + ugui.Count > 0)
                        Engine.Log("button " + o.name + (ngui.Any(b => b.isEnabled) || ugui.Any(b => b.interactable) ? "" : " (disabled)"));
                }
        }
    }
}
