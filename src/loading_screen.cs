using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the loading panel: start_loading loads the scene it is given.
/// </summary>
public class loading_screen : MonoBehaviour
{
    public void start_loading(string scene_name)
    {
        SceneManager.LoadScene(scene_name);
    }
}
