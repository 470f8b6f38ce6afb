// Stand-in of the Unity engine's API, for running the game's scripts here: physics, cameras,
// animation, text, materials, textures and lighting.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class BoxCollider : Component
    {
    }

    public static class Physics
    {
        /// <summary>The nearest active object with a BoxCollider, its box being position ± localScale/2.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float nearest = distance;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (GameObject go in Engine.objects)
            {
                // Only active BoxColliders count, as axis-aligned boxes from position and
                // localScale; Unity uses every collider with its real size and rotation.
                if (!go.active || go.GetComponent(typeof(BoxCollider)) == null)
                    continue;
                Vector3 p = go.transform.position, s = go.transform.localScale;
                float[] centre = { p.x, p.y, p.z }, half = { s.x / 2, s.y / 2, s.z / 2 };
                // A ray starting inside a box hits it at distance 0 here, while Unity reports no
                // hit from inside a collider.
                float near = 0, far = nearest;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (direction[i] == 0)
                    {
                        if (Math.Abs(origin[i] - centre[i]) > half[i])
                            near = far + 1;
                        continue;
                    }
                    float t1 = (centre[i] - half[i] - origin[i]) / direction[i];
                    float t2 = (centre[i] + half[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    nearest = near;
                    hitInfo.transform = go.transform;
                    hitInfo.point = ray.origin + ray.direction * near;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The first enabled camera of an active object.</summary>
        public static Camera main
        {
            get
            {
                // The first enabled camera is taken, unlike Unity, which looks for the one tagged
                // MainCamera.
                foreach (GameObject go in Engine.objects)
                {
                    Camera c = go.GetComponent(typeof(Camera)) as Camera;
                    if (go.active && c != null && c.enabled)
                        return c;
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float k = (float)Math.Tan(fieldOfView * Math.PI / 360);
            Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * k * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * k, 1);
            // The ray starts at the camera's position, where Unity's starts on the near plane.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class AnimationState
    {
        public float time, speed = 1;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        /// <summary>The clips the scene gives the animation, by name.</summary>
        public Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] { get { return clips[name]; } }

        /// <summary>Plays without rewinding: a playing state's time moves by its speed each frame.</summary>
        public void Play(string animation)
        {
            clips[animation].playing = true;
        }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;

        /// <summary>The texture sits at its transform's position in screen fractions, plus pixelInset.</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            Rect r = pixelInset;
            return r.Contains(screenPosition.x - transform.position.x * Screen.width, screenPosition.y - transform.position.y * Screen.height);
        }
    }

    public class TextMesh : Component
    {
        public string text;
        public Font font;
    }

    public class Font : Object
    {
    }

    public class Texture : Object
    {
    }

    public enum TextureFormat { ARGB32, RGB24 }

    public class Texture2D : Texture
    {
        public int width, height;
        public TextureFormat format;
        Color[] _pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            _pixels = new Color[width * height];
        }

        public Color[] GetPixels(int miplevel) { return (Color[])_pixels.Clone(); }
        public void SetPixels(Color[] colors, int miplevel) { _pixels = (Color[])colors.Clone(); }
        public void Apply() { }

        /// <summary>u and v run 0 to 1 over the texture, pixel centres at (i + 0.5)/size, wrapping round.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color[] c = { Pixel(x0, y0), Pixel(x0 + 1, y0), Pixel(x0, y0 + 1), Pixel(x0 + 1, y0 + 1) };
            float[] w = { (1 - fx) * (1 - fy), fx * (1 - fy), (1 - fx) * fy, fx * fy };
            Color result = new Color(0, 0, 0, 0);
            for (int i = 0; i < 4; i++)
            {
                result.r += c[i].r * w[i];
                result.g += c[i].g * w[i];
                result.b += c[i].b * w[i];
                result.a += c[i].a * w[i];
            }
            return result;
        }

        Color Pixel(int x, int y)
        {
            return _pixels[(y % height + height) % height * width + (x % width + width) % width];
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture mainTexture;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }
    }

    public class Renderer : Component
    {
        Material _material;
        bool _own;

        /// <summary>The renderer's own copy on the first read after it was set, as the engine makes it.</summary>
        public Material material
        {
            get
            {
                if (!_own && _material != null)
                    _material = new Material(_material);
                _own = true;
                return _material;
            }
            set
            {
                _material = value;
                _own = false;
            }
        }

        /// <summary>For the host: the material as set, with no copy made.</summary>
        public Material sharedMaterial { get { return _material; } }
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode;
        public static Color fogColor;
        public static float fogDensity, fogStartDistance, fogEndDistance;
        public static Color ambientLight;
        public static float haloStrength, flareStrength;
        public static Material skybox;
    }
}
