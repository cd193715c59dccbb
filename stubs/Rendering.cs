// A plain stand-in for the Unity engine: materials, textures, renderers, meshes, GUI elements and cameras.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public class Texture : Object
    {
        public FilterMode filterMode = FilterMode.Bilinear;
        public int anisoLevel = 1;
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Any name gives a new shader here, while Unity returns null for a shader it cannot
            // find.
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset = new Vector2(0, 0);
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Shader shader;

        public Material()
        {
        }

        public Material(Material source)
        {
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            shader = source.shader;
            name = source.name;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material shared;
        private bool ownsMaterial;

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                ownsMaterial = false;
            }
        }

        // The first use gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!ownsMaterial)
                {
                    shared = shared != null ? new Material(shared) : new Material();
                    ownsMaterial = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                ownsMaterial = true;
            }
        }

        // Enabled, and its position is in front of the main camera and inside its view.
        public bool isVisible
        {
            get
            {
                // Unity counts a renderer as visible when its bounds fall in the view of any
                // camera, the editor's scene view included; this stub checks only the object's
                // position against the main camera.
                Camera cam = Camera.main;
                if (!enabled || cam == null)
                {
                    return false;
                }
                Vector3 v = cam.WorldToViewportPoint(transform.position);
                return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
            }
        }

        // A copy keeps the same shared material and makes its own instance only when asked.
        internal override Component CopyFor(GameObject owner)
        {
            Renderer copy = (Renderer)base.CopyFor(owner);
            copy.ownsMaterial = false;
            return copy;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];

        // Each vertex gets the normalised sum of the normals of the triangles that use it.
        public void RecalculateNormals()
        {
            Vector3[] sums = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i];
                int b = triangles[i + 1];
                int c = triangles[i + 2];
                Vector3 n = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]).normalized;
                sums[a] = sums[a] + n;
                sums[b] = sums[b] + n;
                sums[c] = sums[c] + n;
            }
            normals = new Vector3[vertices.Length];
            for (int i = 0; i < sums.Length; i++)
            {
                normals[i] = sums[i].normalized;
            }
        }

        // The box around the vertices, in the mesh's own units.
        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }
                Vector3 lo = vertices[0];
                Vector3 hi = vertices[0];
                foreach (Vector3 v in vertices)
                {
                    lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
                    hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleEmitter : Component
    {
        public int particleCount;

        public void Emit()
        {
            particleCount++;
        }
    }

    // The transform position is in viewport units (0..1); pixelInset is in pixels from there.
    public class GUIElement : Behaviour
    {
        public Rect pixelInset;

        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }

        public bool HitTest(Vector3 screenPosition)
        {
            return GetScreenRect().Contains(screenPosition);
        }
    }

    public class GUITexture : GUIElement
    {
    }

    public class GUIText : GUIElement
    {
        private Material ownMaterial;

        public Material material
        {
            get
            {
                if (ownMaterial == null)
                {
                    ownMaterial = new Material();
                }
                return ownMaterial;
            }
            set { ownMaterial = value; }
        }
    }

    // A perspective camera looking down its transform's forward axis (+z with no rotation).
    // Screen and viewport points carry in z the distance along that axis.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        public float aspect
        {
            get { return (float)pixelWidth / pixelHeight; }
        }

        // The first enabled camera of the scene tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.scene)
                {
                    if (go.tag != "MainCamera")
                    {
                        continue;
                    }
                    foreach (Component c in go.components)
                    {
                        Camera cam = c as Camera;
                        if (cam != null && cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        private double TanHalf()
        {
            return Math.Tan(fieldOfView * Math.PI / 360.0);
        }

        // The point at viewport (vx, vy) and distance d, in the camera's own axes.
        private Vector3 CameraSpace(double vx, double vy, double d)
        {
            double t = TanHalf();
            return new Vector3((float)((2 * vx - 1) * t * aspect * d), (float)((2 * vy - 1) * t * d), (float)d);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            return transform.position + transform.rotation * CameraSpace(v.x, v.y, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 c = transform.rotation.Inverse() * (world - transform.position);
            double t = TanHalf();
            double d = c.z;
            double vx = (c.x / (t * aspect * d) + 1) / 2;
            double vy = (c.y / (t * d) + 1) / 2;
            return new Vector3((float)vx, (float)vy, c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 v = WorldToViewportPoint(world);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 dir = transform.rotation * CameraSpace(position.x / pixelWidth, position.y / pixelHeight, 1);
            return new Ray(transform.position, dir);
        }
    }
}
