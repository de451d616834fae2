/*
 * Stores the player's name and a death counter in PlayerPrefs and validates names typed into a UI
 * field. The Name getter appends the death count when it is nonzero. The setter rejects an empty
 * value, or one with any character that is not a letter or digit, by throwing WrongInputExeption.
 * OnChange catches that exception, shows an error window and disables the confirm button. A valid
 * new name resets deathCount to 0 and saves both values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NameAbility : PassiveAbility
{
    public class WrongInputExeption : Exception
    {
        public enum Errors
        {
            WrongSymbol = 0,
            Empty = 1
        }

        public Errors error;

        /// <summary>
        /// Logs the matching message; any code other than WrongSymbol logs the empty-name message.
        /// </summary>
        public WrongInputExeption(Errors errCode)
        {
            if (errCode == Errors.WrongSymbol)
            {
                Debug.Log(WrongSymbolMessage());
                this.error = errCode;
            }
            else
            {
                Debug.Log(EmptyStringMessage());
                this.error = errCode;
            }
        }

        public static string WrongSymbolMessage()
        {
            return "Please use only letters and numbers";
        }

        public static string EmptyStringMessage()
        {
            return "Plese select a name";
        }
    }

    private string playerName;

    public int deathCount;

    public Text input;

    public Button confirmation;

    public GameObject wrongInputWindow;

    public Text wrongInputMessage;

    public string Name
    {
        get
        {
            string result;
            if (this.deathCount != 0)
            {
                // Example: name Wolf with deathCount 3 reads as "Wolf 3".
                result = this.playerName + " " + this.deathCount;
            }
            else
            {
                result = this.playerName;
            }
            return result;
        }
        set
        {
            // Setting the value that is already displayed does nothing, so "Wolf 3" is not
            // rejected for its space and the count is kept.
            if (this.Name != value)
            {
                if (string.Empty == value || value == null)
                {
                    throw new WrongInputExeption(WrongInputExeption.Errors.Empty);
                }
                foreach (char c in value)
                {
                    if (!char.IsLetterOrDigit(c))
                    {
                        throw new WrongInputExeption(WrongInputExeption.Errors.WrongSymbol);
                    }
                }
                this.playerName = value.Replace(" " + this.deathCount, string.Empty).Replace(" ", string.Empty);
                this.deathCount = 0;
                Debug.Log(this.deathCount);
                PlayerPrefs.SetString("Name", this.playerName);
                PlayerPrefs.SetInt("DeathCount", this.deathCount);
            }
        }
    }

    private void Start()
    {
        // Defaults to Wolf and 0 when nothing is saved.
        this.playerName = PlayerPrefs.GetString("Name", "Wolf");
        this.deathCount = PlayerPrefs.GetInt("DeathCount", 0);
    }

    public void Died()
    {
        // Increments only in memory; this method writes nothing to PlayerPrefs.
        this.deathCount++;
        Debug.Log(this.deathCount);
    }

    public void NameFieldUpdate()
    {
        this.input.text = this.Name;
        // Sets both the Text and the InputField on the same object so the field shows the current
        // name.
        this.input.GetComponent<InputField>().text = this.Name;
    }

    public void OnChange()
    {
        try
        {
            // When the setter throws, the stored name stays unchanged.
            this.Name = this.input.text;
        }
        catch (WrongInputExeption wrongInputExeption)
        {
            if (wrongInputExeption.error == WrongInputExeption.Errors.WrongSymbol)
            {
                this.wrongInputMessage.text = WrongInputExeption.WrongSymbolMessage();
                this.wrongInputWindow.SetActive(true);
                this.confirmation.interactable = false;
                return;
            }
            if (wrongInputExeption.error == WrongInputExeption.Errors.Empty)
            {
                this.wrongInputMessage.text = WrongInputExeption.EmptyStringMessage();
                this.wrongInputWindow.SetActive(true);
                this.confirmation.interactable = false;
                return;
            }
        }
        // Reached only when the setter did not throw.
        this.confirmation.interactable = true;
    }
}
