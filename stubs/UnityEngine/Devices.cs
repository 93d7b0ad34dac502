// Stand-in for the Unity engine: plain stand-ins for the devices. Sound, the screen and the browser print what they
// would do ([sound], [screen], [open]); the camera casts straight down onto the ground plane y = 0.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool playOnAwake = true;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip sound)
        {
            if (sound != null && !AudioListener.pause)
                Console.WriteLine("[sound] " + sound.name);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
        public static bool fullScreen;
        public static int sleepTimeout;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            Console.WriteLine("[screen] " + width + "x" + height);
        }
    }

    public static class Application
    {
        public static AsyncOperation LoadLevelAsync(string name) => new AsyncOperation(Host.Known(name) ? name : null);

        public static void OpenURL(string url)
        {
            Console.WriteLine("[open] " + url);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class Camera : Component
    {
        // The first camera of the current scene.
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in Host.Walk(Host.roots))
                {
                    Camera camera = gameObject.GetComponent<Camera>();
                    if (camera != null && gameObject.activeInHierarchy)
                        return camera;
                }
                return null;
            }
        }

        // Straight down from the camera, moved by one world unit a hundred pixels: x across, y along the ground's z.
        public Ray ScreenPointToRay(Vector3 position) => new Ray
        {
            origin = transform.position + new Vector3(position.x / 100f, 0f, position.y / 100f),
            direction = new Vector3(0f, -1f, 0f)
        };
    }

    public static class Physics
    {
        // Hits the ground plane y = 0 where the ray meets it within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (ray.direction.y >= 0f || ray.origin.y < 0f)
                return false;
            float distance = ray.origin.y / -ray.direction.y;
            if (distance > maxDistance)
                return false;
            hitInfo.point = ray.origin + ray.direction * distance;
            return true;
        }
    }
}
