// Stand-in for the Unity engine: rendering draws nothing; cameras project with a perspective, renderers, materials, canvases and effects keep their settings.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Flat = 3 }
}

namespace UnityEngine
{
    public class Shader : Object { }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }

        public Color GetColor(string name) => properties.TryGetValue(name, out var c) ? (Color)c : default;
        public void SetColor(string name, Color value) => properties[name] = value;
        public void SetFloat(string name, float value) => properties[name] = value;
    }

    public class Renderer : Component
    {
        Material[] shared = { new Material() };

        /// <summary>
        /// Unlike Unity, whose material getter hands back a per-renderer copy of the shared
        /// material on first use, this stub returns the shared array's first entry itself, so a
        /// change through it reaches every holder of that material.
        /// </summary>
        public Material material => shared[0];
        public Material[] materials { get => shared; set => shared = value; }
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Unlike Unity, which answers true while particles remain, this stub always answers false,
        /// and Simulate advances nothing.
        /// </summary>
        public bool IsAlive(bool withChildren) => false;
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Camera : Behaviour
    {
        public float depth { get; set; }
        public float fieldOfView { get; set; } = 60;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main
        {
            get
            {
                foreach (var b in EngineHost.behaviours)
                    if (b is Camera c && c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        float HalfHeight(float distance) => distance * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(p.z);
            return new Vector3((p.x / (h * aspect) + 1) / 2 * Screen.width, (p.y / h + 1) / 2 * Screen.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            var p = new Vector3((position.x / Screen.width * 2 - 1) * h * aspect, (position.y / Screen.height * 2 - 1) * h, position.z);
            return transform.position + transform.rotation * p;
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) => ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
    }

    public static class RenderSettings
    {
        public static float ambientIntensity { get; set; } = 1;
        public static Color ambientLight { get; set; }
        public static Rendering.AmbientMode ambientMode { get; set; }
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
    }

    public enum LightmapsMode { NonDirectional }

    public class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
        public static LightmapsMode lightmapsMode { get; set; }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Unlike Unity, which merges the static meshes under the root into batches, this stub does
        /// nothing.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
