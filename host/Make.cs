// The host's part of a scene: creating the objects a scene file would hold, as Unity would load them.
using UnityEngine;

namespace Host
{
    public static class Make
    {
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent.transform, false);
            if (!active) g.SetActive(false);
            return g;
        }

        public static T Obj<T>(string name, GameObject parent = null) where T : Component
        {
            return Obj(name, parent).AddComponent<T>();
        }

        public static UILabel Label(string name, GameObject parent, string text = "")
        {
            var label = Obj<UILabel>(name, parent);
            label.text = text;
            return label;
        }

        public static UISprite Sprite(string name, GameObject parent, string spriteName = "")
        {
            var sprite = Obj<UISprite>(name, parent);
            sprite.spriteName = spriteName;
            return sprite;
        }

        /// <summary>An NGUI button whose onClick calls the handler, with its caption as a child label.</summary>
        public static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick, string caption = null)
        {
            var button = Obj<UIButton>(name, parent);
            if (onClick != null) EventDelegate.Add(button.onClick, onClick);
            if (caption != null) Label("Label", button.gameObject, caption);
            return button;
        }

        /// <summary>A uGUI button whose onClick calls the handler, with its caption as a child Text.</summary>
        public static UnityEngine.UI.Button UiButton(string name, GameObject parent, UnityEngine.Events.UnityAction onClick, string caption = null)
        {
            var button = Obj<UnityEngine.UI.Button>(name, parent);
            if (onClick != null) button.onClick.AddListener(onClick);
            if (caption != null) UiText("Text", button.gameObject, caption);
            return button;
        }

        /// <summary>A card game scene's Cardboard camera rig (tagged MainCamera) and its InGameMenu, and the UI
        /// root with the top panel (what the InGameMenu hides in 3D) and the dialog manager; returns the UI root.</summary>
        public static GameObject CameraRigAndUi()
        {
            var rig = Obj<Cardboard>("CardboardMain");
            var head = Obj<CardboardHead>("Head", rig.gameObject);
            var camera = Obj<Camera>("Main Camera", head.gameObject);
            camera.gameObject.tag = "MainCamera";
            camera.gameObject.AddComponent<StereoController>();
            var menu = Obj<InGameMenu>("InGameMenu");
            menu.CardboardCamera = rig;
            var uiRoot = Obj<UIRoot>("UI Root").gameObject;
            menu.objects_3d = new[] { TopPanelPart.Build(uiRoot) };
            menu.objects_vr = new GameObject[0];
            DialogPart.Build(uiRoot);
            return uiRoot;
        }

        public static UnityEngine.UI.Text UiText(string name, GameObject parent, string text = "")
        {
            var t = Obj<UnityEngine.UI.Text>(name, parent);
            t.text = text;
            return t;
        }
    }
}
