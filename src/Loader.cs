/*
 * Loads a scene by name, delegating straight to SceneManager.LoadScene.
 */
using UnityEngine.SceneManagement;

public static class Loader
{
    public static void LoadLevel(string name)
    {
        SceneManager.LoadScene(name);
    }
}
