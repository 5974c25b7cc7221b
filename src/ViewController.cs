/*
 * Registers itself as the static Instance on Awake; its button handler loads the Game scene.
 */
using UnityEngine;

public class ViewController : MonoBehaviour
{
    public static ViewController Instance;

    void Awake()
    {
        Instance = this;
    }

    public void OnGameButtonClick()
    {
        Loader.LoadLevel("Game");
    }
}
