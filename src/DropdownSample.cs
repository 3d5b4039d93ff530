/*
 * Writes the selected indices of two dropdowns into a text label when a button is clicked.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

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
		// Only the placeholder dropdown is checked: a value of -1 means nothing is chosen and
		// gives the error text.
		text.text = dropdownWithPlaceholder.value > -1 ? ("Selected values:" + "\n" + dropdownWithoutPlaceholder.value.ToString() + " - " + dropdownWithPlaceholder.value.ToString()) : "Error: Please make a selection";
	}
}
