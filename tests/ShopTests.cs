/*
 * Tests the skin shop, the rise shop and the name field through their buttons and PlayerPrefs.
 * Scores live under the "scores" key and are set directly before each purchase. A fresh LoadGame
 * afterwards checks that purchases, selections and names were saved. Tap fires a card's Button
 * onClick listeners directly, without any pointer events.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : EngineTest
{
    private static void Tap(Component card)
    {
        card.GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void SkinCardsSelectOwnedSkinsAndBuyOthersWhenScoresCoverThem()
    {
        LoadGame(false);
        PlayerPrefs.SetInt("scores", 150);
        SkinsShop shop = SkinsShop.Instance;
        CustomizeAbillity skins = Player.Instance.GetAbility<CustomizeAbillity>();
        SkinShopItem[] cards = Object.FindObjectsOfType<SkinShopItem>();
        Assert.Equal(new[] { 0, 1, 2 }, cards.Select(c => c.index).ToArray());
        Assert.Equal(shop.skins, cards.Select(c => c.skin).ToArray());

        // Card 2 costs more than the 150 scores held. Tapping it changes nothing: scores, the
        // bought flag and the selection all stay as they were.
        Tap(cards[2]);
        Assert.Equal(150, PlayerPrefs.GetInt("scores"));
        Assert.False(skins.customizable[2].bought);
        Assert.Equal(0, shop.selectedSkin);
        Assert.Equal("Selected", cards[0].stateText.text);

        // Card 1 costs 100, so scores go from 150 to 50. The skin is bought and selected, and
        // Skin1 replaces Skin0 in the scene. Every preview image shows its sprite, the card texts
        // switch, and one purchase event is counted.
        Tap(cards[1]);
        Assert.Equal(50, PlayerPrefs.GetInt("scores"));
        Assert.Equal(1, skins.selected);
        Assert.True(GameObject.Find("Skin1").activeSelf);
        Assert.Null(GameObject.Find("Skin0"));
        Assert.All(shop.pushSelectedSkinImages, image => Assert.Same(shop.skins[1].sprite, image.texture));
        Assert.Equal(new[] { "Select", "Selected", "Select" }, cards.Select(c => c.stateText.text).ToArray());
        Assert.Equal(1, Count("Flurry: Buy Item {Buy Item=Skin Black wolf}"));

        // Selecting an already owned skin costs nothing. The reload below shows that both the
        // purchase and the selection were stored.
        Tap(cards[0]);
        Assert.Equal(0, skins.selected);
        Assert.Equal(50, PlayerPrefs.GetInt("scores"));
        LoadGame(false);
        skins = Player.Instance.GetAbility<CustomizeAbillity>();
        Assert.True(skins.customizable[1].bought);
        Assert.Equal(0, skins.selected);
    }

    [Fact]
    public void RiseShopBuysInOrderThenOffersAResetAndMissionsFollowTheRise()
    {
        LoadGame(false);
        RiseShop shop = RiseShop.Instance;
        // With no scores set, the first buy fails: the selection stays 0 and the price label still
        // reads 150.
        Click("BuyRiseButton");
        Assert.Equal(0, shop.selectedSkin);
        Assert.Equal("150", shop.textButton.text);

        PlayerPrefs.SetInt("scores", 500);
        // 500 - 150 leaves 350, and the label moves on to the next price of 300.
        Click("BuyRiseButton");
        Assert.Equal(1, shop.selectedSkin);
        Assert.Equal(350, PlayerPrefs.GetInt("scores"));
        Assert.Equal("300", shop.textButton.text);
        Assert.Equal(new[] { "Hunter", "Leader", "Cub" }, shop.skinsItems.Select(c => c.skinName.text).ToArray());
        Assert.Equal(1, PlayerPrefs.GetInt("Riseizable_RiseAbillity_selected"));
        // Reloading in mission mode reads the saved rise selection and activates Mission1.
        LoadGame(true);
        Assert.Equal("Mission1", Mission.Instance.name);
        shop = RiseShop.Instance;
        Assert.Equal(1, shop.selectedSkin);

        // 350 - 300 leaves 50. Every rise is now bought, so the buy button disappears, and calling
        // BuyRise again opens the reset panel instead.
        Click("BuyRiseButton");
        Assert.Equal(50, PlayerPrefs.GetInt("scores"));
        Assert.True(shop.buyAllRise);
        Assert.Null(GameObject.Find("BuyRiseButton"));
        shop.BuyRise();
        Assert.True(shop.ResetPanel.activeSelf);
        // Reset sets the selection back to 0 and keeps only the first rise as bought. The price
        // returns to 150 and the panel closes.
        Click("ResetRiseButton");
        RiseAbillity rises = Player.Instance.GetAbility<RiseAbillity>();
        Assert.Equal(0, PlayerPrefs.GetInt("Riseizable_RiseAbillity_selected"));
        Assert.Equal(new[] { true, false, false }, rises.riseizable.Select(r => r.bought).ToArray());
        Assert.Equal("150", shop.textButton.text);
        Assert.False(shop.ResetPanel.activeSelf);
    }

    [Fact]
    public void NameLoadsValidatesSavesAndShowsTheDeathCount()
    {
        LoadGame(false);
        NameAbility name = Player.Instance.GetAbility<NameAbility>();
        Assert.Equal("Wolf", name.Name);
        InputField field = Find<InputField>("NameField");
        // Validation runs on every text change. "Bob!" contains a character that is neither a
        // letter nor a digit, so the warning opens and confirmation is disabled. An empty field
        // gives a different message.
        field.text = "Bob!";
        Assert.True(name.wrongInputWindow.activeSelf);
        Assert.Equal("Please use only letters and numbers", name.wrongInputMessage.text);
        Assert.False(name.confirmation.interactable);
        field.text = "";
        Assert.Equal("Plese select a name", name.wrongInputMessage.text);
        // Each valid entry is written to the Name key at once, without pressing confirm.
        field.text = "R2D20";
        Assert.Equal("R2D20", PlayerPrefs.GetString("Name"));
        field.text = "Max";
        Assert.True(name.confirmation.interactable);
        Assert.Equal("Max", PlayerPrefs.GetString("Name"));

        // With the stored death count at 2, one Died call followed by confirm shows the name with
        // 3 appended.
        PlayerPrefs.SetInt("DeathCount", 2);
        LoadGame(false);
        name = Player.Instance.GetAbility<NameAbility>();
        name.Died();
        Click("ConfirmNameButton");
        Assert.Equal("Max 3", Find<Text>("NameField").text);
    }
}
