/*
 * Lets the player choose shirt and pants textures from configured sets. Awake builds one button
 * per TextureElement, restores each saved choice from PlayerPrefs into the element's material, and
 * wires the arrow, apply and back buttons. Selecting an element aims the MainMenu camera at it and
 * fills TexturePanel with one icon button per texture; picking a texture writes it to the material
 * and PlayerPrefs at once and clears isApply. StartEdit snapshots the material textures into
 * t_Textures, Apply refreshes that snapshot, and EndEdit restores it if changes are still pending.
 * currentIndex, the selected element or -1, is shared by all these handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextureController : MonoBehaviour
{
    public static TextureController Instance;
    public TextureElement[] m_TextureElement;
    public GameObject ElementButtonTemplate;
    public Transform mainCameraTarget;
    public Transform mainPivotsCameraTarget;

    public GameObject TexturePanel;
    public GameObject TextureButtonTemplate;

    public UnityEngine.UI.Button Left;
    public UnityEngine.UI.Button Right;

    public GameObject DialoguePanel;
    public UnityEngine.UI.Button No;
    public UnityEngine.UI.Button Yes;

    public UnityEngine.UI.Button ApplyButton;
    public UnityEngine.UI.Button BackButton;

    public System.Collections.Generic.List<Texture> t_Textures = new System.Collections.Generic.List<Texture>();

    public System.Collections.Generic.List<GameObject> TextureButtons = new System.Collections.Generic.List<GameObject>();

    /// <summary>
    /// Selected element in m_TextureElement, or -1 for none; the Left, Right and texture-button
    /// handlers index with it directly.
    /// </summary>
    public int currentIndex = -1;
    public string ApplyText;

    /// <summary>
    /// Set by StartEdit and cleared by EndEdit; only while it is true does Update drive
    /// ApplyButton.
    /// </summary>
    private bool isEdit;
    /// <summary>
    /// False once a texture is picked but not applied; it decides whether Back asks first and
    /// whether EndEdit reverts.
    /// </summary>
    private bool isApply = true;

    /// <summary>
    /// One garment slot; name is both the PlayerPrefs key and the switch choosing the shader
    /// property, and index holds the texture currently chosen.
    /// </summary>
    [System.Serializable]
    public class TextureElement
    {
        public string name;
        public Material mat;
        public Transform targetCam;
        public Transform pivotTargetCam;
        [HideInInspector]
        public GameObject textureElement;
        /// <summary>
        /// Awake keeps this when no saved name matches any entry of textures.
        /// </summary>
        public Texture Defoult;
        public Texture[] textures;
        /// <summary>
        /// icons[j] is shown on the button for textures[j], so it needs at least as many entries as
        /// textures.
        /// </summary>
        public Texture[] icons;
        public int index;
        
    }

    private void Awake()
    {
        // Single shared instance; a later Awake would replace it.
        Instance = this;
        for (int i = 0; i < m_TextureElement.Length; i++)
        {
            GameObject textureElementGO = Instantiate(ElementButtonTemplate, ElementButtonTemplate.transform.position, ElementButtonTemplate.transform.rotation) as GameObject;
            textureElementGO.transform.SetParent(ElementButtonTemplate.transform.parent);
            textureElementGO.transform.localScale = Vector3.one;
            textureElementGO.SetActive(true);
            // Copy of the loop variable, so each lambda captures its own element index rather than
            // the final value of i.
            int index = i;
            textureElementGO.GetComponentInChildren<Button>().onClick.AddListener(() => { OnTextureButtonClick(index); });
            textureElementGO.GetComponentInChildren<Text>().text = m_TextureElement[i].name;
            m_TextureElement[i].textureElement = textureElementGO;

            Texture texture = m_TextureElement[i].Defoult;

            // The saved value is a texture name matched against textures; with duplicate names the
            // last match wins, and no match leaves Defoult and index unchanged.
            if (PlayerPrefs.HasKey(m_TextureElement[i].name))
            {
                for (int j = 0; j < m_TextureElement[i].textures.Length; j++)
                {
                    if (m_TextureElement[i].textures[j].name == PlayerPrefs.GetString(m_TextureElement[i].name))
                    {
                        texture = m_TextureElement[i].textures[j];
                        m_TextureElement[i].index = j;
                    }
                }
            }

            // Only SHIRT and PANTS map to a shader property; any other element gets a button but
            // its material is not written.
            if (m_TextureElement[i].name == "SHIRT")
            {
                m_TextureElement[i].mat.SetTexture("_MainTex", texture);
            }
            else if (m_TextureElement[i].name == "PANTS")
            {
                m_TextureElement[i].mat.SetTexture("_MainTex2", texture);
            }

        }

        Left.onClick.AddListener(() =>
              {
                  // Steps back with wraparound: from index 0 with 4 textures it goes to 3.
                  m_TextureElement[currentIndex].index = m_TextureElement[currentIndex].index > 0
                      ? m_TextureElement[currentIndex].index - 1
                      : m_TextureElement[currentIndex].textures.Length - 1;
                  SetTexture(m_TextureElement[currentIndex].index);
              });

        Right.onClick.AddListener(() =>
             {
                 // Steps forward with wraparound: index 3 of 4 goes back to 0.
                 m_TextureElement[currentIndex].index = m_TextureElement[currentIndex].index < m_TextureElement[currentIndex].textures.Length - 1
                     ? m_TextureElement[currentIndex].index + 1
                     : 0;
                 SetTexture(m_TextureElement[currentIndex].index);
             });


        TexturePanel.SetActive(false);


        ApplyButton.onClick.AddListener(Apply);

        // With a pending change Back asks first: Yes applies then leaves, No leaves without
        // applying; otherwise it leaves at once.
        BackButton.onClick.AddListener(() => {
            if (!isApply)
                ShowDialoguePanel(
                 () => { ApplyAndExit(); },
                 () => { MainMenuButtonClick(); },
                 ApplyText);
            else MainMenuButtonClick();
        });
    }

    /// <summary>
    /// Records each SHIRT or PANTS material's current texture so EndEdit can undo later, and starts
    /// with nothing pending.
    /// </summary>
    public void StartEdit()
    {
        for (int i = 0; i < m_TextureElement.Length; i++)
        {
            if (m_TextureElement[i].name == "SHIRT")
            {
                t_Textures.Add(m_TextureElement[i].mat.GetTexture("_MainTex"));
            }
            else if (m_TextureElement[i].name == "PANTS")
            {
                t_Textures.Add(m_TextureElement[i].mat.GetTexture("_MainTex2"));
            }
        }
        isEdit = true;
        isApply = true;
    }

    /// <summary>
    /// SetTexture has already saved unapplied picks to PlayerPrefs, so when something is pending
    /// the snapshot is written back to both the materials and PlayerPrefs.
    /// </summary>
    public void EndEdit()
    {
        if (!isApply)
        {
            for (int i = 0; i < m_TextureElement.Length; i++)
            {
                if (m_TextureElement[i].name == "SHIRT")
                {
                    m_TextureElement[i].mat.SetTexture("_MainTex", t_Textures[i]);
                }
                else if (m_TextureElement[i].name == "PANTS")
                {
                    m_TextureElement[i].mat.SetTexture("_MainTex2", t_Textures[i]);
                }
                PlayerPrefs.SetString(m_TextureElement[i].name, t_Textures[i].name);
            }
        }

        isEdit = false;
        // Passing currentIndex always clears the selection to -1, hiding the panel; true leaves
        // the camera where it is.
        OnTextureButtonClick(currentIndex, true);
    }

    public void MainMenuButtonClick()
    {
        MainMenu.Instance.CurrentPanel(0);
    }

    /// <summary>
    /// Old listeners are removed so each showing runs only this call's callbacks; either button
    /// runs its callback, then hides the panel.
    /// </summary>
    public void ShowDialoguePanel(System.Action yes, System.Action no, string text)
    {
        DialoguePanel.SetActive(true);
        DialoguePanel.GetComponentInChildren<UnityEngine.UI.Text>().text = text;

        No.onClick.RemoveAllListeners();
        No.onClick.AddListener(() =>
              {
                  no();
                  DialoguePanel.SetActive(false);
              });

        Yes.onClick.RemoveAllListeners();
        Yes.onClick.AddListener(() =>
              {
                  yes();
                  DialoguePanel.SetActive(false);
              });
    }

    /// <summary>
    /// Makes the current material textures the new baseline, so EndEdit and Back stop treating them
    /// as pending.
    /// </summary>
    private void Apply()
    {
        isApply = true;
        for (int i = 0; i < m_TextureElement.Length; i++)
        {
            if (m_TextureElement[i].name == "SHIRT")
            {
                t_Textures[i] = m_TextureElement[i].mat.GetTexture("_MainTex");
            }
            else if (m_TextureElement[i].name == "PANTS")
            {
                t_Textures[i] = m_TextureElement[i].mat.GetTexture("_MainTex2");
            }
        }
    }

    /// <summary>
    /// Same baseline refresh as Apply, then returns to main menu panel 0.
    /// </summary>
    private void ApplyAndExit()
    {
        isApply = true;
        for (int i = 0; i < m_TextureElement.Length; i++)
        {
            if (m_TextureElement[i].name == "SHIRT")
            {
                t_Textures[i] = m_TextureElement[i].mat.GetTexture("_MainTex");
            }
            else if (m_TextureElement[i].name == "PANTS")
            {
                t_Textures[i] = m_TextureElement[i].mat.GetTexture("_MainTex2");
            }
        }
        MainMenuButtonClick();
    }

    /// <summary>
    /// Toggles selection: clicking the selected element again sets it to -1. Example: with element
    /// 1 selected, clicking 1 clears it, hides the panel and leaves no texture buttons. Unless
    /// camTarget is true, the camera goes to the element's targets or back to the main ones.
    /// </summary>
    private void OnTextureButtonClick(int index, bool camTarget = false)
    {
        if (currentIndex == index)
        {
            index = -1;
        }

        currentIndex = index;

        if (!camTarget)
        {
            if (currentIndex >= 0)
            {
                MainMenu.Instance.SetCameraTarget(m_TextureElement[index].targetCam, m_TextureElement[index].pivotTargetCam);
            }
            else
            {
                MainMenu.Instance.SetCameraTarget(mainCameraTarget, mainPivotsCameraTarget);
            }
        }

        for (int i = 0; i < m_TextureElement.Length; i++)
        {
            // The selected element's button is dimmed to half alpha, the rest shown fully.
            m_TextureElement[i].textureElement.GetComponentInChildren<CanvasGroup>().alpha = i == index ? .5f : 1f;
        }
        ShowPanel();

        // The texture panel gets one button per texture of the selected element.
        for (int i = 0; i < TextureButtons.Count; i++)
        {
            Destroy(TextureButtons[i]);
        }
        TextureButtons.Clear();
        // The currentIndex check means no buttons are built when nothing is selected.
        for (int j = 0; currentIndex >= 0 && j < m_TextureElement[currentIndex].textures.Length; j++)
        {
            GameObject textureButtonGO = Instantiate(TextureButtonTemplate, TextureButtonTemplate.transform.position, TextureButtonTemplate.transform.rotation) as GameObject;
            textureButtonGO.transform.SetParent(TextureButtonTemplate.transform.parent);
            textureButtonGO.transform.localScale = Vector3.one;
            textureButtonGO.SetActive(true);
            int texture = j;
            // Stores the pick in the element's index, so the arrows continue from it, then applies
            // it.
            textureButtonGO.GetComponentInChildren<Button>().onClick.AddListener(() => { m_TextureElement[currentIndex].index = texture; SetTexture(texture); });
            textureButtonGO.GetComponentInChildren<RawImage>().texture = m_TextureElement[currentIndex].icons[j];
            TextureButtons.Add(textureButtonGO);
        }
    }

    private void ShowPanel()
    {
        if (currentIndex >= 0)
        {
            TexturePanel.SetActive(true);
        }
        else
        {
            TexturePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Writes textures[index] of the selected element to its shader property, saves its name to
    /// PlayerPrefs at once, and marks the change pending.
    /// </summary>
    private void SetTexture(int index)
    {
        Texture texture = m_TextureElement[currentIndex].textures[index];
        if (m_TextureElement[currentIndex].name == "SHIRT")
        {
            m_TextureElement[currentIndex].mat.SetTexture("_MainTex", texture);
        }
        else if (m_TextureElement[currentIndex].name == "PANTS")
        {
            m_TextureElement[currentIndex].mat.SetTexture("_MainTex2", texture);
        }
        PlayerPrefs.SetString(m_TextureElement[currentIndex].name, m_TextureElement[currentIndex].textures[index].name);
        isApply = false;
        // The button matching the chosen texture by position is disabled to show it is current;
        // all others are enabled.
        for (int i = 0; i < TextureButtons.Count; i++)
        {
            if (index == i)
            {
                TextureButtons[i].GetComponentInChildren<Button>().interactable = false;
            }
            else
            {
                TextureButtons[i].GetComponentInChildren<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// The current index is passed, so the selection is cleared and the camera returns to the main
    /// targets.
    /// </summary>
    public void CloseAll()
    {
        DialoguePanel.SetActive(false);
        OnTextureButtonClick(currentIndex);
    }

    // Update is called once per frame
    void Update()
    {
        // Outside editing, ApplyButton keeps whatever interactable state it last had.
        if (isEdit)
        {
            ApplyButton.interactable = !isApply;
        }
    }
}
