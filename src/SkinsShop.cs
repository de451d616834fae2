/*
 * Builds and runs the skin shop for the player's CustomizeAbillity. Awake clones the template card
 * once per customizable entry, pairing card i with skins[i] and customizable[i], then selects the
 * saved choice. SelectSkin applies a bought skin, or tries BuyCustom on one that is not bought,
 * puts the chosen texture on every preview image, and marks only the selected card. skins must
 * have at least as many items as customizable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkinsShop : MonoBehaviour
{
    [Serializable]
    public class Skin
    {
        public RenderTexture sprite;

        public string name;

        [Multiline]
        public string description;

        public int minValue;

        public int maxValue;
    }

    private static SkinsShop instance;

    public SkinsShop.Skin[] skins;

    public CustomizeAbillity customize;

    public SkinShopItem templateSkin;

    private SkinShopItem[] skinsItems;

    public int selectedSkin;

    public RawImage[] pushSelectedSkinImages;

    public static SkinsShop Instance
    {
        get
        {
            if (SkinsShop.instance == null)
            {
                SkinsShop.instance = UnityEngine.Object.FindObjectOfType<SkinsShop>();
            }
            return SkinsShop.instance;
        }
    }

    public void Awake()
    {
        if (SkinsShop.instance != this)
        {
            SkinsShop.instance = this;
        }
        // Runs in Awake, so Player's Awake must already have built its ability lookup, or
        // TryGetValue has no dictionary to read.
        this.customize = Player.Instance.GetAbility<CustomizeAbillity>();
        Transform parent = this.templateSkin.transform.parent;
        this.templateSkin.skin = this.skins[0];
        this.templateSkin.price = this.customize.customizable[0].price;
        if (this.skinsItems == null)
        {
            this.skinsItems = new SkinShopItem[this.customize.customizable.Length];
            // Card 0 is the template itself and cards 1 to n-1 are clones, so with 4 entries three
            // cards are instantiated.
            this.skinsItems[0] = this.templateSkin;
            for (int i = 1; i < this.customize.customizable.Length; i++)
            {
                Customizable customizable = this.customize.customizable[i];
                this.skinsItems[i] = UnityEngine.Object.Instantiate(this.templateSkin);
                // worldPositionStays false keeps the template's local layout under the shared
                // parent; the scale is then copied explicitly.
                this.skinsItems[i].transform.SetParent(parent, false);
                this.skinsItems[i].transform.localScale = this.templateSkin.transform.localScale;
                this.skinsItems[i].skin = this.skins[i];
                this.skinsItems[i].customizable = customizable;
                this.skinsItems[i].index = i;
            }
        }
        // Unity also calls Start later, so the saved selection is applied here and again then.
        this.Start();
    }

    private void Start()
    {
        this.SelectSkin(this.customize.selected);
    }

    private void Update()
    {
    }

    public void SelectSkin(int index)
    {
        // index must be within customizable.
        if (this.customize.customizable[index].bought)
        {
            this.selectedSkin = index;
            this.customize.SetCustom(this.selectedSkin);
            foreach (RawImage rawImage in this.pushSelectedSkinImages)
            {
                rawImage.texture = this.skins[this.selectedSkin].sprite;
            }
        }
        else if (this.customize.BuyCustom(index))
        {
            // The card switches to its bought state at once, without waiting for its own
            // Initialize.
            this.skinsItems[index].Bought = true;
            this.skinsItems[index].priceText.gameObject.SetActive(false);
            this.selectedSkin = index;
            this.customize.SetCustom(this.selectedSkin);
            foreach (RawImage rawImage in this.pushSelectedSkinImages)
            {
                rawImage.texture = this.skins[this.selectedSkin].sprite;
            }
            this.SelectSkin(index);
            // Logs the bought skin's name. This runs after the recursive SelectSkin above.
            LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", "Skin " + this.skins[index].name);
        }
        // Every label is reset first, so only the selected skin's card ends up reading "Selected".
        foreach (SkinShopItem skinShopItem in this.skinsItems)
        {
            skinShopItem.stateText.text = "Select";
        }
        // If a purchase fails, selectedSkin is unchanged and the previous card keeps the Selected
        // label.
        this.skinsItems[this.selectedSkin].stateText.text = "Selected";
    }
}
