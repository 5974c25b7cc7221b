using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests
{
    static Scenes OpenShop(string bike)
    {
        PlayerPrefs.DeleteAll();
        if (bike != null) PlayerPrefs.SetString("BIKE", bike);
        StandInStore.PaymentsApproved = false;
        // Clearing the static controller and provider keeps a store set up in an earlier test from
        // carrying into this scene.
        InAppManagerCustom.m_StoreController = null;
        InAppManagerCustom.m_StoreExtensionProvider = null;
        Scenes scene = Scenes.BuildMainMenu();
        // With the store component disabled, initialization cannot finish, so the test can check
        // the unconnected state before enabling it.
        scene.Store.enabled = false;
        scene.Menu.CurrentPanel(2);
        return scene;
    }

    [Fact]
    public void RealShopInitializesDeclinesThenBuysThroughStore()
    {
        Scenes scene = OpenShop(null);
        SimpleInAppManager.IAPUI ui = scene.Shop.m_IAPUI;
        StandIn.Frame(0.1f);
        Assert.False(ui.T4Button.interactable);
        Assert.False(ui.pNoAdsButton.interactable);
        Assert.True(scene.Shop.noConnect.activeSelf);

        scene.Store.enabled = true;
        StandIn.Frame(0.1f);
        Assert.True(ui.T4Button.interactable);
        Assert.False(scene.Shop.noConnect.activeSelf);
        // The price is written into the product metadata after connecting; one frame later the
        // label shows it with a "BUY: " prefix.
        InAppManagerCustom.m_StoreController.products.WithID("tier4").metadata.localizedPriceString = "1.99$";
        StandIn.Frame(0.1f);
        Assert.Equal("BUY: 1.99$", ui.T4TextPrice.text);

        // A declined payment only writes to the log and leaves TIER unset.
        Assert.Contains("PaymentDeclined", Log.Of(() => ui.T4Button.onClick.Invoke()));
        Assert.False(PlayerPrefs.HasKey("TIER"));
        Assert.Contains("Not supported on this platform", Log.Of(scene.Shop.RestorePurchases));

        StandInStore.PaymentsApproved = true;
        ui.T4Button.onClick.Invoke();
        // Product tier4 stores TIER 3; in the scooter test, tier3_scooter stores 2.
        Assert.Equal(3, PlayerPrefs.GetInt("TIER"));
        ui.pNoAdsButton.onClick.Invoke();
        Assert.True(InAppManagerCustom.NoAdsBought);
        // Buying no-ads also loads the Game scene.
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ScooterShopSellsScooterTiersOnly()
    {
        Scenes scene = OpenShop("Scooter");
        scene.Store.enabled = true;
        StandIn.Frame(0.1f);
        InAppManagerCustom.m_StoreController.products.WithID("tier3_scooter").metadata.localizedPriceString = "0.99$";
        StandIn.Frame(0.1f);
        Assert.Equal("BUY: 0.99$", scene.Shop.m_IAPUI.T3_STextPrice.text);
        // With BIKE set to Scooter, only the scooter price labels are filled: the plain tier 3
        // label stays empty and the T4 button buys nothing.
        Assert.Equal("", scene.Shop.m_IAPUI.T3TextPrice.text);

        StandInStore.PaymentsApproved = true;
        scene.Shop.m_IAPUI.T4Button.onClick.Invoke();
        Assert.False(PlayerPrefs.HasKey("TIER"));
        scene.Shop.m_IAPUI.T3_SButton.onClick.Invoke();
        Assert.Equal(2, PlayerPrefs.GetInt("TIER"));
    }

    [Fact]
    public void FakeShopShowsFakePricesAndBuysWithoutStore()
    {
        PlayerPrefs.DeleteAll();
        Scenes scene = Scenes.BuildMainMenu();
        // FakeShop is set before the panel opens, so fixed prices and descriptions appear without
        // any store, and a tier 3 purchase writes both TIER 2 and FakeADS "buy".
        scene.Shop.FakeShop = true;
        scene.Menu.CurrentPanel(2);
        StandIn.Frame(0.1f);
        Assert.Equal("BUY: 0.99$", scene.Shop.m_IAPUI.T3TextPrice.text);
        Assert.Equal("Tier 4 and no ads", scene.Shop.m_IAPUI.T4TextDescription.text);

        scene.Shop.m_IAPUI.T3Button.onClick.Invoke();
        Assert.Equal(2, PlayerPrefs.GetInt("TIER"));
        Assert.Equal("buy", PlayerPrefs.GetString("FakeADS"));
    }
}
