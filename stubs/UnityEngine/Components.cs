// Stand-in for the Unity engine (own code, not Unity's): camera, renderers, UI and lights hold
// their values as plain data; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;

        public static Camera main => GameObject.all.Find(go => go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() != null)?.GetComponent<Camera>();

        // The screen's origin is the camera's centre, one pixel per world unit.
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class LineRenderer : Component
    {
        public int positionCount;
        public float startWidth, endWidth;
        Vector3[] positions = new Vector3[0];

        public void SetPosition(int index, Vector3 position)
        {
            Array.Resize(ref positions, Math.Max(positions.Length, index + 1));
            positions[index] = position;
        }

        public Vector3 GetPosition(int index) => positions[index];

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class TrailRenderer : Component
    {
        public void Clear()
        {
        }
    }

    // Plays for its duration of scaled time.
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float playedAt = float.NegativeInfinity;

        public bool isPlaying => Time.time - playedAt < duration;
        public void Play() => playedAt = Time.time;
    }

    public class Canvas : Behaviour
    {
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
    }

    public class RawImage : Graphic
    {
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity = 1;
    }
}
