/*
 * Fills one upgrade row in the list. SetFields writes the three texts and picks the icon by
 * matching the label against five fixed strings. It hides the inactive overlay for owned upgrades
 * and makes the row's button open that upgrade's details in UpgradesManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateTextFields : MonoBehaviour
{
    [SerializeField]
    private Text label;
    [SerializeField]
    private Text shortDescription;
    [SerializeField]
    private Text cost;
    [SerializeField]
    private Button button;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private GameObject iconInactive;

    [SerializeField]
    private Sprite fastChargerIcon;
    [SerializeField]
    private Sprite maxEnergyOnStartIcon;
    [SerializeField]
    private Sprite cheaperWeaponIcon;
    [SerializeField]
    private Sprite moreCapacityIcon;
    [SerializeField]
    private Sprite hackerIcon;

    public void SetFields(string label, string shortDescription, string cost, bool isActive)
    {
        // The parameter label shadows the Text field, hence this.label for the field and plain
        // label for the string in the rest of the method.
        this.label.text = label;
        this.shortDescription.text = shortDescription;
        this.cost.text = cost;

        // These strings must match the labels UpgradesManager creates; a label matching none of
        // them keeps whatever sprite the icon already has.
        if (label == "Widened CHRGR-terminal")
        {
            icon.sprite = fastChargerIcon;
        }
        else if(label == "Phase-independent capacitors")
        {
            icon.sprite = maxEnergyOnStartIcon;
        }
        else if(label == "Efficient expansive bio-cells")
        {
            icon.sprite = moreCapacityIcon;
        }
        else if(label == "Refractors enhancements")
        {
            icon.sprite = cheaperWeaponIcon;
        }
        else if(label == "Quantum hacking module")
        {
            icon.sprite = hackerIcon;
        }

        if (isActive)
        {
            iconInactive.SetActive(false);
        }

        button.onClick.AddListener(() =>
        {
            UpgradesManager.Instance.ShowDetails(label);
        });

    }
}
