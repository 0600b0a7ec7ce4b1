// Stand-in for the Unity engine, not the engine itself: its UI system, events and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
    public class Text : MonoBehaviour {
        public string text = "";
    }

    public class InputField : MonoBehaviour {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem : MonoBehaviour {
        /// <summary>The event system last made.</summary>
        public static EventSystem current { get; private set; }
        /// <summary>Set by the host while it delivers the pointer to a UI element.</summary>
        public bool pointerOverUI;
        public EventSystem() => current = this;
        public bool IsPointerOverGameObject(int pointerId) => pointerOverUI;
    }

    public class PointerEventData {
        public Vector2 delta;
    }

    public interface IDragHandler {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>The scenes the host registered, each built by its function.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>The objects of the loaded scene.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string activeScene { get; private set; }

        /// <summary>Drops the current scene's objects and builds the named one; an unknown name fails.</summary>
        public static void LoadScene(string sceneName) {
            Action build = scenes[sceneName];
            foreach (GameObject o in objects) {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            activeScene = sceneName;
            build();
        }
    }
}
