using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public static MainMenu Instance;
    public GameObject[] Panels;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the index-th panel and hides the others. The texture screen's edit ends when its panel
    /// is left, so unapplied changes revert, and starts once its panel is shown.
    /// </summary>
    public void CurrentPanel(int index)
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            if (i != index && Panels[i].GetComponentInChildren<TextureController>())
            {
                TextureController.Instance.EndEdit();
            }
            Panels[i].SetActive(i == index);
        }
        if (Panels[index].GetComponentInChildren<TextureController>())
        {
            TextureController.Instance.StartEdit();
        }
    }

    /// <summary>
    /// Moves the menu camera to the target, as a child of the pivot that it turns about.
    /// </summary>
    public void SetCameraTarget(Transform target, Transform pivot)
    {
        Camera.main.transform.SetParent(pivot);
        Camera.main.transform.position = target.position;
    }
}
