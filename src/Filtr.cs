using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Filtr : MonoBehaviour
{
    [SerializeField]
    private InputField inputField;
    [SerializeField]
    private Dropdown dropdown;
    [SerializeField]
    private bool autoSelect;
    [SerializeField]
    private bool cel;

    /// <summary>
    /// Holds the full option list captured in Start, so filtering can replace dropdown.options with
    /// subsets and still restore every option later; Start must run before FilterDropdown.
    /// </summary>
    private List<Dropdown.OptionData> dropdownOptions;

    private void Start()
    {
        dropdownOptions = dropdown.options;
    }

    public void FilterDropdown(string input)
    {
        if (input != "")
        {
            // The match is a case-insensitive substring test, so the input "ab" keeps "Tab".
            dropdown.options = dropdownOptions.FindAll(option => option.text.ToLower().IndexOf(input.ToLower()) >= 0);

            if (autoSelect && dropdown.options.Count == 1)
            {
                dropdown.value = 0;
                if (cel)
                {
                    Kontroler.kontroler.UstawCel(0);
                }
            }
        }

        else
        {
            dropdown.options = dropdownOptions;
        }

        dropdown.value = -1;

        dropdown.RefreshShownValue();

        // Focus returns to the input field so typing can continue after the dropdown changes.
        inputField.ActivateInputField();
    }

    public void Wybor(int nr)
    {
        // nr indexes the currently filtered options, not the original list.
        inputField.text = dropdown.options[nr].text;
    }
}
