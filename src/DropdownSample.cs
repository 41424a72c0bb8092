/*
 * Shows both dropdowns' selected indices in the text label when the button is clicked, or an error
 * message if the placeholder dropdown has no selection.
 */
using UnityEngine;
using TMPro;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        // Only the placeholder dropdown's value is tested here, and -1 there gives the error
        // message.
        text.text = dropdownWithPlaceholder.value > -1
           ? string.Format("Selected values:\n{0} - {1}", dropdownWithoutPlaceholder.value, dropdownWithPlaceholder.value)
           : "Error: Please make a selection";
    }
}
