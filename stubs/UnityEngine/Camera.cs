// Stand-in for Unity's engine (UnityEngine): a camera that renders nothing but converts between screen and world points (orthographic or perspective).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        /// <summary>
        /// Get-only and never true here, so HalfHeight always takes the perspective branch with the
        /// fixed 60-degree fieldOfView; Unity lets both of these be set.
        /// </summary>
        public bool orthographic { get; }
        public float fieldOfView { get; } = 60f;
        public float nearClipPlane { get; } = 0.3f;
        public float depth { get; set; }
        public int cullingMask { get; } = -1;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged MainCamera among active objects.
        public static Camera main
        {
            get
            {
                foreach (Object o in EngineHost.SceneObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera"))
                        return c;
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Object o in EngineHost.SceneObjectsOfType(typeof(Camera)))
                {
                    if (((Camera)o).enabled)
                        list.Add((Camera)o);
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// pixelRect, pixelWidth, pixelHeight, aspect and the four viewport conversions below are
        /// private here, while Unity exposes all of them as public members.
        /// </summary>
        Rect pixelRect
        {
            get
            {
                Rect r = rect;
                return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
            }
        }

        float pixelWidth
        {
            get { return pixelRect.width; }
        }

        float pixelHeight
        {
            get { return pixelRect.height; }
        }

        float aspect
        {
            get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; }
        }

        // Half the view's height at distance z in front of the camera.
        float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = HalfHeight(p.z);
            Vector3 local = new Vector3((p.x * 2f - 1f) * h * aspect, (p.y * 2f - 1f) * h, p.z);
            return transform.position + transform.rotation * local;
        }

        Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(local.z);
            if (h == 0f)
                return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
        }

        Vector3 ScreenToViewportPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z);
        }

        Vector3 ViewportToScreenPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(p));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(p));
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
    }
}
