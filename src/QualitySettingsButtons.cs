/*
 * Restores the saved quality level, 2 when unset, at Start and shows it in the dropdown; SetLevel
 * saves and applies a new level.
 */
using UnityEngine;
public class QualitySettingsButtons : MonoBehaviour
{
	private int quality;

	[SerializeField] private UnityEngine.UI.Dropdown dropdown;

	private void Start()
	{
		this.quality = PlayerPrefs.GetInt ("quality", 2);
		QualitySettings.SetQualityLevel(this.quality);
		this.dropdown.value = this.quality;
	}

	public void SetLevel(int choice)
	{

		PlayerPrefs.SetInt("quality",choice);
		QualitySettings.SetQualityLevel(choice);

	}


}
