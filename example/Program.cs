using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the Unity player. It builds the splash, runs frames until the splash has loaded the
/// main menu, builds that scene, then shows each of its screens for a few frames and prints what it shows.
/// </summary>
public class Program
{
    static void Main()
    {
        Scenes.BuildSplash();
        for (int i = 0; i < 100 && SceneManager.GetActiveScene().name == "Splash"; i++)
        {
            StandIn.Frame(0.1f);
        }
        Console.WriteLine("Splash loaded: " + SceneManager.GetActiveScene().name);

        Scenes scene = Scenes.BuildMainMenu();
        scene.Atlas.SetSprite("Icon1");
        Frames(3);
        Console.WriteLine(ActivePanel(scene) + ": title '{0}', spin '{1}', Rec button {2}, atlas sprite {3}",
            scene.Label.text, scene.Spin.SpinText.text, scene.Recorder.Rec.GetComponent<UnityEngine.UI.Image>().color, scene.Atlas.Image.sprite.name);

        scene.Menu.CurrentPanel(1);
        Frames(3);
        TextureController.TextureElement shirt = scene.Textures.m_TextureElement[0];
        Console.WriteLine(ActivePanel(scene) + ": elements {0}, {1}; SHIRT wears {2}, Apply enabled {3}",
            shirt.name, scene.Textures.m_TextureElement[1].name, shirt.mat.GetTexture("_MainTex").name, scene.Textures.ApplyButton.interactable);

        scene.Menu.CurrentPanel(2);
        Frames(3);
        Console.WriteLine(ActivePanel(scene) + ": no connection shown {0}, T3 '{1}', T4 '{2}', T3 button enabled {3}",
            scene.Shop.noConnect.activeSelf, scene.Shop.m_IAPUI.T3TextPrice.text, scene.Shop.m_IAPUI.T4TextPrice.text, scene.Shop.m_IAPUI.T3Button.interactable);

        scene.Menu.CurrentPanel(0);
        Frames(3);
    }

    static string ActivePanel(Scenes scene)
    {
        return Array.Find(scene.Menu.Panels, panel => panel.activeSelf).name;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            StandIn.Frame(0.1f);
        }
    }
}
