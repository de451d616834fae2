/*
 * A shop card that shows one Rise's sprite, name and description when the shop calls Initialize
 * after assigning skin. The write-only Bought setter switches between the price label and the
 * state label.
 */
using UnityEngine;
using UnityEngine.UI;

public class RiseShopItem : MonoBehaviour
{
    public Text priceText;

    public Text stateText;

    public Text skinName;

    public Text descriptionText;

    public Image skinImage;

    public Outline selectedOutline;

    public int price;

    public RiseShop.Rise skin;

    public Riseizable riseizable;

    public RiseShop shop;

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
    }

    public void Initialize()
    {
        this.skinImage.sprite = this.skin.sprite;
        this.skinName.text = this.skin.name;
        this.descriptionText.text = this.skin.description;
    }
}
