/*
 * Drives a shop that unlocks RiseAbillity entries in order: while buyAllRise is false, the buy
 * button targets the entry after the selected one. SelectSkin applies an entry that is already
 * bought, or tries to buy it through BuyCustom. ApplyText shows the next entry's price, switches
 * to the reset button once the last entry is selected, and fills the cards starting from the
 * selected entry, wrapping around. ResetSide returns to entry 0 and calls ResetRise. Start needs
 * Player.Instance to have a RiseAbillity.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RiseShop : MonoBehaviour
{
    [Serializable]
    public class Rise
    {
        public Sprite sprite;

        public string name;

        public string description;
    }

    private static RiseShop instance;

    public RiseShop.Rise[] skinsRise;

    public Text textButton;

    public GameObject ButtonWithText;

    public GameObject ResetButton;

    public GameObject ResetPanel;

    public RiseAbillity customize;

    public RiseShopItem templateSkin;

    public RiseShopItem[] skinsItems;

    public int selectedSkin;

    public bool buyAllRise;

    public static RiseShop Instance
    {
        get
        {
            if (RiseShop.instance == null)
            {
                RiseShop.instance = UnityEngine.Object.FindObjectOfType<RiseShop>();
            }
            return RiseShop.instance;
        }
    }

    public void Awake()
    {
        // The last RiseShop to wake replaces any previously registered one.
        if (RiseShop.instance != this)
        {
            RiseShop.instance = this;
        }
    }

    private void Start()
    {
        this.textButton = this.ButtonWithText.gameObject.GetComponent<Text>();
        this.customize = Player.Instance.GetAbility<RiseAbillity>();
        this.SelectSkin(this.customize.selected);
        this.ApplyText();
    }

    private void Update()
    {
    }

    public void BuyRise()
    {
        if (!this.buyAllRise)
        {
            // If BuyCustom fails, selectedSkin stays the same and the labels are redrawn
            // unchanged.
            this.SelectSkin(this.selectedSkin + 1);
            this.ApplyText();
        }
        else
        {
            this.ResetPanel.gameObject.SetActive(true);
        }
    }

    public void SelectSkin(int index)
    {
        // index must be within riseizable.
        if (this.customize.riseizable[index].bought)
        {
            this.selectedSkin = index;
            this.customize.SetCustom(this.selectedSkin);
        }
        else if (this.customize.BuyCustom(index))
        {
            this.selectedSkin = index;
            this.customize.SetCustom(this.selectedSkin);
            this.SelectSkin(index);
        }
    }

    public void ApplyText()
    {
        // Shows the next entry's price, wrapping: with 5 entries and entry 4 selected, it shows
        // entry 0's price.
        this.textButton.text = this.customize.riseizable[(this.selectedSkin + 1) % this.customize.riseizable.Length].price.ToString();
        if (this.selectedSkin == this.customize.riseizable.Length - 1)
        {
            this.AciveReset(true);
            this.buyAllRise = true;
        }
        // Card i shows entry (selectedSkin + i) mod length; with 5 entries, selection 3 and 3
        // cards, the cards show 3, 4, 0. skinsRise needs at least as many items as riseizable.
        for (int i = 0; i < this.skinsItems.Length; i++)
        {
            int entry = (this.selectedSkin + i) % this.customize.riseizable.Length;
            this.skinsItems[i].skin = this.skinsRise[entry];
            this.skinsItems[i].riseizable = this.customize.riseizable[entry];
            RiseAbillity.count = 0;
            this.skinsItems[i].Initialize();
        }
    }

    public void AciveReset(bool value)
    {
        this.ButtonWithText.gameObject.SetActive(!value);
        this.ResetButton.gameObject.SetActive(value);
    }

    public void ResetSide()
    {
        // Brings back the buy button before ApplyText redraws from entry 0.
        this.AciveReset(false);
        this.buyAllRise = false;
        this.selectedSkin = 0;
        this.ApplyText();
        this.ResetPanel.gameObject.SetActive(false);
        this.customize.ResetRise();
    }
}
