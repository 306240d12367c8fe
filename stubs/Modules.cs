// Stand-in for the Unity engine's modules that src/ uses: UI, audio mixer, scene management,
// tilemaps and TextMeshPro. Each keeps the state a script sets; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1f;
        float current;

        public float value
        {
            get { return current; }
            set { current = value < minValue ? minValue : value > maxValue ? maxValue : value; }
        }

        public float normalizedValue { get { return maxValue == minValue ? 0f : (current - minValue) / (maxValue - minValue); } }
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Always succeeds and stores any name; Unity returns false when the mixer has no exposed
        /// parameter of that name.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single, Additive
    }

    public struct Scene
    {
        public string name { get; }

        public Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        internal static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        // Carried out at the end of the frame, as in Unity.
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return active; }

        internal static void Loaded() { sceneLoaded?.Invoke(active, LoadSceneMode.Single); }

        internal static void Reset()
        {
            active = new Scene(null);
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class TilemapRenderer : Behaviour
    {
    }

    public class TilemapCollider2D : Behaviour
    {
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public bool overrideColorTags;

        public void SetText(string sourceText) { text = sourceText; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    // Each typed character goes through the validator, which writes the text; a 0 refuses it.
    public class TMP_InputField : Behaviour
    {
        public string text = "";
        public int caretPosition;
        public TMP_InputValidator inputValidator;

        public void Type(char ch)
        {
            string edited = text;
            int pos = caretPosition;
            if (inputValidator.Validate(ref edited, ref pos, ch) != 0)
            {
                text = edited;
                caretPosition = pos;
            }
        }
    }
}
