using UnityEngine;

/// <summary>
/// A list of entries bought with the saved "scores", one of them selected. The selection and the
/// bought flags are saved under "entry type_ability type".
/// </summary>
public abstract class CustomAbillity<T> : Ability where T : Customizable
{
    public int selected;

    protected abstract T[] Entries { get; }

    private string Key
    {
        get { return typeof(T).Name + "_" + base.GetType().Name; }
    }

    protected virtual void Awake()
    {
        this.selected = PlayerPrefs.GetInt(this.Key + "_selected", this.selected);
        for (int i = 0; i < this.Entries.Length; i++)
        {
            if (PlayerPrefs.HasKey(this.Key + "_bought" + i))
            {
                this.Entries[i].bought = PlayerPrefs.GetInt(this.Key + "_bought" + i) == 1;
            }
        }
        this.SetCustom(this.selected);
    }

    /// <summary>
    /// Shows the selected entry's object, hides the others' and saves the index.
    /// </summary>
    public void SetCustom(int index)
    {
        this.selected = index;
        for (int i = 0; i < this.Entries.Length; i++)
        {
            if (this.Entries[i].item != null)
            {
                this.Entries[i].item.SetActive(i == index);
            }
        }
        PlayerPrefs.SetInt(this.Key + "_selected", index);
    }

    /// <summary>
    /// Takes the price off the saved scores when they cover it; otherwise changes nothing.
    /// </summary>
    public bool BuyCustom(int index)
    {
        int scores = PlayerPrefs.GetInt("scores");
        if (scores < this.Entries[index].price)
        {
            return false;
        }
        PlayerPrefs.SetInt("scores", scores - this.Entries[index].price);
        this.SetBought(index, true);
        return true;
    }

    protected void SetBought(int index, bool bought)
    {
        this.Entries[index].bought = bought;
        PlayerPrefs.SetInt(this.Key + "_bought" + index, bought ? 1 : 0);
    }
}
