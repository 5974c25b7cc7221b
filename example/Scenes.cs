/*
 * Builds each scene in code: a builder loads the scene name through Root, which clears the last
 * scene's objects, then assembles a hierarchy with the Make, Add, Template and Element helpers. It
 * returns a Scenes whose fields point at the parts the host inspects. Everything is built under an
 * inactive root, and the builder's final SetActive(true) is the step that wakes it all.
 */
using SyroLio.UI.Atlas;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the part of the Unity scenes: creates the objects that the scripts' fields name and sets the
/// fields as the inspector would, under a root that is activated last, so that Awake finds them set.
/// Art is blank placeholders.
/// </summary>
public class Scenes
{
    /// <summary>
    /// Set only by BuildSplash; on a scene from BuildMainMenu both stay null.
    /// </summary>
    public SplashEffect Splash;
    public SpinnerStepRotation Spinner;

    /// <summary>
    /// Set only by BuildMainMenu, so these are null on the splash scene's Scenes.
    /// </summary>
    public MainMenu Menu;
    public TextureController Textures;
    public SimpleInAppManager Shop;
    public InAppManagerCustom Store;
    public TestRec Recorder;
    public SpinDisplayText Spin;
    public Text Label;
    public Test Body;
    public TestQuality Quality;
    public ExtendedImage Atlas;

    public static Scenes BuildSplash()
    {
        Scenes scene = new Scenes();
        GameObject root = Root("Splash");
        scene.Splash = Add<SplashEffect>("Splash", root);
        // The CanvasGroup goes on the splash's own object and is wired in before activation, so
        // SplashEffect finds m_Alpha set when it wakes.
        scene.Splash.m_Alpha = scene.Splash.gameObject.AddComponent<CanvasGroup>();
        scene.Splash.Duration = 3;
        scene.Spinner = Add<SpinnerStepRotation>("LoadingSpinner", root);
        // Until this call Wake stops at the inactive root, so no Awake has run yet; here every
        // behaviour below wakes in one pass, each object's components before its children.
        root.SetActive(true);
        return scene;
    }

    public static Scenes BuildMainMenu()
    {
        Scenes scene = new Scenes();
        GameObject root = Root("NewMainMenu");
        Add<Camera>("Main Camera", root);
        Add<ViewController>("ViewController", root);
        // The last two panels are hidden at once, so the menu panel is the only one shown at
        // start.
        GameObject menuPanel = Make("MainMenuPanel", root), textureScreen = Make("TextureScreen", root), shopPanel = Make("ShopPanel", root);
        textureScreen.SetActive(false);
        shopPanel.SetActive(false);
        scene.Menu = root.AddComponent<MainMenu>();
        // The array order is the index that CurrentPanel takes: 0 menu, 1 texture screen, 2 shop.
        scene.Menu.Panels = new[] { menuPanel, textureScreen, shopPanel };

        // The texture screen is still inactive after the root is activated, so TextureController
        // and everything under it wake only when the screen is first shown.
        TextureController textures = scene.Textures = textureScreen.AddComponent<TextureController>();
        textures.m_TextureElement = new[] { Element("SHIRT", root), Element("PANTS", root) };
        textures.mainCameraTarget = Make("MainCameraTarget", root).transform;
        textures.mainPivotsCameraTarget = Make("MainCameraPivot", root).transform;
        textures.ElementButtonTemplate = Template<Text>("ElementButton", Make("Elements", textureScreen));
        textures.ElementButtonTemplate.AddComponent<CanvasGroup>();
        textures.TexturePanel = Make("TexturePanel", textureScreen);
        textures.TextureButtonTemplate = Template<RawImage>("TextureButton", textures.TexturePanel);
        textures.Left = Add<Button>("Left", textures.TexturePanel);
        textures.Right = Add<Button>("Right", textures.TexturePanel);
        textures.DialoguePanel = Make("Dialogue", textureScreen);
        textures.DialoguePanel.SetActive(false);
        Add<Text>("Question", textures.DialoguePanel);
        textures.Yes = Add<Button>("Yes", textures.DialoguePanel);
        textures.No = Add<Button>("No", textures.DialoguePanel);
        textures.ApplyButton = Add<Button>("Apply", textureScreen);
        textures.BackButton = Add<Button>("Back", textureScreen);
        textures.ApplyText = "Apply the changes?";

        // The shop also sits on an inactive panel, so its own callbacks wait until the shop panel
        // is shown.
        SimpleInAppManager shop = scene.Shop = shopPanel.AddComponent<SimpleInAppManager>();
        // These IDs are the five products InAppManagerCustom registers in its Start.
        shop.pNoAds = "noads";
        shop.T3 = "tier3";
        shop.T4 = "tier4";
        shop.T3_S = "tier3_scooter";
        shop.T4_S = "tier4_scooter";
        shop.m_IAPUI.pNoAdsButton = Add<Button>("NoAds", shopPanel);
        shop.m_IAPUI.T3Button = Add<Button>("T3", shopPanel);
        shop.m_IAPUI.T4Button = Add<Button>("T4", shopPanel);
        shop.m_IAPUI.T3_SButton = Add<Button>("T3_S", shopPanel);
        shop.m_IAPUI.T4_SButton = Add<Button>("T4_S", shopPanel);
        shop.m_IAPUI.pNoAdsTextPrice = Add<Text>("NoAdsPrice", shopPanel);
        shop.m_IAPUI.T3TextPrice = Add<Text>("T3Price", shopPanel);
        shop.m_IAPUI.T4TextPrice = Add<Text>("T4Price", shopPanel);
        shop.m_IAPUI.T3_STextPrice = Add<Text>("T3_SPrice", shopPanel);
        shop.m_IAPUI.T4_STextPrice = Add<Text>("T4_SPrice", shopPanel);
        shop.m_IAPUI.pNoAdsTextDescription = Add<Text>("NoAdsDescription", shopPanel);
        shop.m_IAPUI.T3TextDescription = Add<Text>("T3Description", shopPanel);
        shop.m_IAPUI.T4TextDescription = Add<Text>("T4Description", shopPanel);
        shop.m_IAPUI.T3_STextDescription = Add<Text>("T3_SDescription", shopPanel);
        shop.m_IAPUI.T4_STextDescription = Add<Text>("T4_SDescription", shopPanel);
        shop.m_IAPUI.pNoAdsFakePrice = shop.m_IAPUI.T3FakePrice = shop.m_IAPUI.T3_SFakePrice = "0.99$";
        shop.m_IAPUI.T4FakePrice = shop.m_IAPUI.T4_SFakePrice = "1.99$";
        shop.m_IAPUI.T3FakeDescription = shop.m_IAPUI.T3_SFakeDescription = "Tier 3 and no ads";
        shop.m_IAPUI.T4FakeDescription = shop.m_IAPUI.T4_SFakeDescription = "Tier 4 and no ads";
        shop.noConnect = Make("NoConnect", shopPanel);
        shop.m_HelpPanel = Add<HelpPanel>("HelpPanel", shopPanel);
        // Unlike the shop, the store object is under the active root, so its Start runs in the
        // first frame. It reads the link set on the next line, which is in place by then because
        // Start is only sent from StandIn.Frame.
        scene.Store = Add<InAppManagerCustom>("InAppManager", root);
        scene.Store.m_SimpleInAppManager = shop;

        scene.Recorder = Add<TestRec>("Recorder", menuPanel);
        scene.Recorder.Rec = Add<Button>("Rec", menuPanel);
        // The Rec button needs an Image of its own; the host reads its color through GetComponent.
        scene.Recorder.Rec.gameObject.AddComponent<Image>();
        scene.Recorder.RecMultiThreading = Add<Toggle>("MultiThreading", menuPanel);
        scene.Spin = Add<SpinDisplayText>("SpinDisplay", menuPanel);
        scene.Spin.SpinText = scene.Spin.gameObject.AddComponent<Text>();
        scene.Spin.OppositeActiveText = "Opposite spin";
        scene.Spin.OppositeinActiveText = "Normal spin";
        scene.Label = Add<Text>("Title", menuPanel);
        scene.Label.text = "Outfit and shop";
        scene.Label.gameObject.AddComponent<ToUpperText>();
        scene.Quality = Add<TestQuality>("Quality", menuPanel);
        scene.Atlas = Make("AtlasImage", menuPanel).AddComponent<Image>().gameObject.AddComponent<ExtendedImage>();
        scene.Atlas.AtlasName = "PlaceholderAtlas";

        scene.Body = Add<Test>("Body", root);
        scene.Body.gameObject.AddComponent<Collider>();
        scene.Body.gameObject.AddComponent<Rigidbody>();
        // One chained assignment gives the starting localPosition and StartPos the same value, (0,
        // 1, 0).
        scene.Body.transform.localPosition = scene.Body.StartPos = new Vector3(0, 1, 0);

        root.SetActive(true);
        return scene;
    }

    // Loading the scene destroys the last one's objects, as in Unity; then its objects are made.
    static GameObject Root(string sceneName)
    {
        // LoadScene must come first: it destroys every object it knows of, so a root made before
        // it would be destroyed too.
        SceneManager.LoadScene(sceneName);
        GameObject root = new GameObject(sceneName);
        root.SetActive(false);
        return root;
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Each call makes a new object; a second component on an existing object is added through its
    /// gameObject instead, as for the Image and Text above.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    // An inactive button template with its label or icon, as the scripts copy it.
    static GameObject Template<T>(string name, GameObject parent) where T : Component, new()
    {
        GameObject template = Make(name, parent);
        // Hidden before its components are added, and Clone keeps activeSelf, so copies also start
        // hidden until a script shows them.
        template.SetActive(false);
        template.AddComponent<Button>();
        template.AddComponent<T>();
        return template;
    }

    static TextureController.TextureElement Element(string name, GameObject root)
    {
        TextureController.TextureElement element = new TextureController.TextureElement();
        element.name = name;
        element.mat = new Material(Shader.Find("Standard"));
        element.pivotTargetCam = Make(name + "Pivot", root).transform;
        element.targetCam = Make(name + "CameraTarget", element.pivotTargetCam.gameObject).transform;
        // SHIRT gets height 1.2 and every other name 0.6, so PANTS's camera target sits at (0,
        // 0.6, -1.5) from its pivot.
        element.targetCam.localPosition = new Vector3(0, name == "SHIRT" ? 1.2f : 0.6f, -1.5f);
        element.Defoult = new Texture2D(4, 4) { name = name + "Default" };
        // Textures and icons both have three entries; index i pairs a texture with its icon, named
        // for example SHIRT0 and SHIRTIcon0.
        element.textures = new Texture[3];
        element.icons = new Texture[3];
        for (int i = 0; i < 3; i++)
        {
            element.textures[i] = new Texture2D(4, 4) { name = name + i };
            element.icons[i] = new Texture2D(1, 1) { name = name + "Icon" + i };
        }
        return element;
    }
}
