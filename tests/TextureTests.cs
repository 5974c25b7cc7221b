/*
 * Takes the outfit texture screen through choosing, previewing, applying and abandoning changes,
 * checking material textures, camera placement and the SHIRT and PANTS entries in PlayerPrefs. The
 * final rebuild shows the applied choice being read back from PlayerPrefs into the new scene's
 * material and index.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextureTests
{
    [Fact]
    public void TextureScreenPicksAppliesAndRevertsOutfit()
    {
        PlayerPrefs.DeleteAll();
        Scenes scene = Scenes.BuildMainMenu();
        StandIn.Frame(0.1f);
        scene.Menu.CurrentPanel(1);
        TextureController screen = scene.Textures;
        TextureController.TextureElement shirt = screen.m_TextureElement[0], pants = screen.m_TextureElement[1];

        shirt.textureElement.GetComponentInChildren<Button>().onClick.Invoke();
        // Selecting an element parents the main camera to that element's pivot and moves it to the
        // element's target position.
        Assert.Equal(shirt.pivotTargetCam, Camera.main.transform.parent);
        Assert.Equal(shirt.targetCam.position, Camera.main.transform.position);
        Assert.True(screen.TexturePanel.activeSelf);
        Assert.Equal(new[] { "SHIRTIcon0", "SHIRTIcon1", "SHIRTIcon2" }, screen.TextureButtons.ConvertAll(b => b.GetComponentInChildren<RawImage>().texture.name));

        // Left from index 0 wraps to the last texture, 2, and Right from 2 wraps back to 0.
        screen.Left.onClick.Invoke();
        Assert.Equal(shirt.textures[2], shirt.mat.GetTexture("_MainTex"));
        screen.Right.onClick.Invoke();
        Assert.Equal(shirt.textures[0], shirt.mat.GetTexture("_MainTex"));

        screen.TextureButtons[1].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(shirt.textures[1], shirt.mat.GetTexture("_MainTex"));
        // Choosing texture 1 saves the element name plus the index and disables that button,
        // leaving button 0 enabled.
        Assert.Equal("SHIRT1", PlayerPrefs.GetString("SHIRT"));
        Assert.False(screen.TextureButtons[1].GetComponent<Button>().interactable);
        Assert.True(screen.TextureButtons[0].GetComponent<Button>().interactable);
        screen.ApplyButton.onClick.Invoke();

        pants.textureElement.GetComponentInChildren<Button>().onClick.Invoke();
        Assert.Equal(3, screen.TextureButtons.Count);
        screen.TextureButtons[2].GetComponent<Button>().onClick.Invoke();
        // Pants use their material's _MainTex2 property, not _MainTex.
        Assert.Equal(pants.textures[2], pants.mat.GetTexture("_MainTex2"));
        screen.CloseAll();
        Assert.False(screen.TexturePanel.activeSelf);
        Assert.Equal(screen.mainPivotsCameraTarget, Camera.main.transform.parent);

        screen.BackButton.onClick.Invoke();
        Assert.True(screen.DialoguePanel.activeSelf);
        // Declining the dialogue keeps the applied shirt but resets the unapplied pants to
        // Defoult, saves that as PANTSDefault, and returns to panel 0.
        screen.No.onClick.Invoke();
        Assert.False(screen.DialoguePanel.activeSelf);
        Assert.True(scene.Menu.Panels[0].activeSelf);
        Assert.Equal(shirt.textures[1], shirt.mat.GetTexture("_MainTex"));
        Assert.Equal(pants.Defoult, pants.mat.GetTexture("_MainTex2"));
        Assert.Equal("PANTSDefault", PlayerPrefs.GetString("PANTS"));

        Scenes next = Scenes.BuildMainMenu();
        next.Menu.CurrentPanel(1);
        Assert.Equal("SHIRT1", next.Textures.m_TextureElement[0].mat.GetTexture("_MainTex").name);
        Assert.Equal(1, next.Textures.m_TextureElement[0].index);
    }

    [Fact]
    public void AtlasImageShowsNamedSprite()
    {
        Scenes scene = Scenes.BuildMainMenu();
        scene.Atlas.SetSprite("Icon2");
        Assert.Equal("Icon2", scene.Atlas.Image.sprite.name);
        scene.Atlas.SetSprite("Icon1");
        // The Image property and the GetComponent lookup both show the sprite chosen by name.
        Assert.Equal("Icon1", scene.Atlas.GetComponent<Image>().sprite.name);
    }
}
