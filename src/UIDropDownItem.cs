/*
 * Builds a Dropdown's options from items and ties the selected index to the Languages PlayerPrefs
 * value. SetLanguages saves the index and switches the I2 localization language, with index 0 as
 * English and any other index as Chinese.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDropDownItem : MonoBehaviour
{
    public string[] items;

    private Dropdown dropdownItem;

    // Use this for initialization
    void Start()
    {
        dropdownItem = GetComponent<Dropdown>();
        UpdateDropdownView();
    }

    void UpdateDropdownView()
    {
        dropdownItem.options.Clear();

        for (int i = 0; i < items.Length; i++)
        {
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = items[i];
            dropdownItem.options.Add(option);
        }
        // items needs at least one entry, or this index throws.
        dropdownItem.captionText.text = items[0];
        dropdownItem.value = PlayerPrefs.GetInt("Languages");
    }

    public void SetLanguages()
    {
        PlayerPrefs.SetInt("Languages", dropdownItem.value);
        I2.Loc.LocalizationManager.CurrentLanguage = PlayerPrefs.GetInt("Languages") == 0 ? "English" : "Chinese";
        PlayerPrefs.Save();
    }
}
