/*
 * A shop card for one skin. On Start it fills its price, bought state, texture, name and
 * description from the skin and customizable that SkinsShop assigned. Select passes its index back
 * to the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinShopItem : MonoBehaviour
{
    public Text priceText;

    public Text stateText;

    public Text skinName;

    public Text descriptionText;

    public RawImage skinImage;

    public Outline selectedOutline;

    public int price;

    public int index;

    public SkinsShop.Skin skin;

    public Customizable customizable;

    public SkinsShop shop;

    public bool Bought
    {
        set
        {
            this.priceText.gameObject.SetActive(!value);
            this.stateText.gameObject.SetActive(value);
        }
    }

    private void Start()
    {
        this.Initialize();
    }

    private void Initialize()
    {
        this.priceText.text = this.customizable.price.ToString();
        // Entry 0 always shows as bought, whatever its customizable says.
        this.Bought = this.index == 0 || this.customizable.bought;
        this.skinImage.texture = this.skin.sprite;
        this.skinName.text = this.skin.name;
        this.descriptionText.text = this.skin.description;
    }

    public void Select()
    {
        this.shop.SelectSkin(this.index);
    }
}
