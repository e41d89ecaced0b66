// Stand-in for UnityEngine's Camera, AudioSource and Sprite: Camera.main is the active object
// tagged MainCamera; an AudioSource only records that it plays and at what volume (no sound here).
namespace UnityEngine
{
    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject game_object in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = game_object.GetComponent<Camera>();
                    if (camera != null)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Sprite : Object
    {
    }
}
