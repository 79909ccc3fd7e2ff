// Stand-in for Unity's UI, EventSystem and SceneManager. RaycastAll lists the UI object that a
// touch landed on (Engine.Touch); LoadSceneAsync loads a scene that Engine.Scenes builds.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    /// <summary>A button whose onClick runs the methods that the scene names.</summary>
    public class Button : Behaviour
    {
        public readonly List<Action> onClick = new List<Action>();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void Awake() => current = this;

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            if (Engine.touchFrame == Engine.Frame && Engine.pointerTarget != null && Engine.pointerTarget.activeInHierarchy)
                raycastResults.Add(new RaycastResult { gameObject = Engine.pointerTarget });
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadAsync(sceneName);
    }
}
