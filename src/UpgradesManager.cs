/*
 * Builds and drives the upgrades screen. Start creates five upgrades, restores their ownership
 * from PlayerPrefs, spawns a list row for each and indexes them by label. Clicking a row calls
 * ShowDetails, which highlights it and wires the purchase button only when the upgrade is unowned
 * and affordable. Purchase stores the flag, applies the effect to the live player outside the Menu
 * scene, spends the points and redraws. Show, Toggle and the two close methods track isOpen and
 * open or close the external screen objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31.MessageKit;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class UpgradesManager : CustomSingleton<UpgradesManager>
{
    [SerializeField]
    private Text longDescription;
    [SerializeField]
    private Button purchaseButton;
    [SerializeField]
    private GameObject button;
    [SerializeField]
    private Text currentExpPoints;
    [SerializeField]
    private Text cost;
    [SerializeField]
    private GameObject scrollableParent;
    [SerializeField]
    private GameObject scrollable;
    [SerializeField]
    private GameObject purchaseBox;

    /// <summary>
    /// Keyed by upgrade label; the same strings are compared in Purchase and in UpdateTextFields,
    /// so a label must stay identical in all three places.
    /// </summary>
    private Dictionary<string, Upgrade> details;
    private List<Upgrade> upgrades;
    private Upgrade fastCharger;
    private Upgrade maxEnergyOnStart;
    private Upgrade cheaperWeapon;
    private Upgrade maxHealth;
    private Upgrade hacker;

    private Upgrade lastSelected;
    private bool isOpen;

    private vp_FPPlayerEventHandler playerHandler;

    /// <summary>
    /// True only in the Menu scene; there playerHandler stays null and every live-player effect and
    /// WindowsManager call is skipped.
    /// </summary>
    private bool inMenu;

    [SerializeField]
    private ScrollRect scrollRect;

    private string scene;

    void Start()
    {
        scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        if (scene == "Menu")
        {
            inMenu = true;
        }

        if (!inMenu)
        {
            playerHandler = PlayerManager.Instance.playerHandler;
        }

        details = new Dictionary<string, Upgrade>();
        upgrades = new List<Upgrade>();

        //name should be unique
        fastCharger = new Upgrade("Widened CHRGR-terminal", "Faster avatar-charger energy transfer", "Widening CHRGR-terminal contact points speeds up avatar-charger energy exchange ratio.", 80, false );
        // A stored 1 marks the upgrade as already bought; a missing key defaults to 0, so a fresh
        // install owns nothing.
        if(PlayerPrefs.GetInt("upgradesFastCharger", 0) == 1)
        {
            fastCharger.SetIsActive();
        }
        upgrades.Add(fastCharger);

        maxEnergyOnStart = new Upgrade("Phase-independent capacitors", "Avatar starts with full energy", "Capacitors independent of phase interference enable avatar deployment with full initial energy.", 50, false );
        if (PlayerPrefs.GetInt("maxEnergyOnStart", 0) == 1)
        {
            maxEnergyOnStart.SetIsActive();
        }
        upgrades.Add(maxEnergyOnStart);

        maxHealth = new Upgrade("Efficient expansive bio-cells", "Energy storage increased by 20%", "Elastic bio-components allow battery cells to safely expand and store additional energy.", 80, false );
        if (PlayerPrefs.GetInt("maxHealth", 0) == 1)
        {
            maxHealth.SetIsActive();
        }
        upgrades.Add(maxHealth);

        cheaperWeapon = new Upgrade("Refractors enhancements", "Weapon energy consumption reduced by 25%", "Thermally-enhanced parallel refractors reduce rifle energy consumption by 25% while retaining optimal beam characteristics and firepower.", 100, false );
        if (PlayerPrefs.GetInt("cheaperWeapon", 0) == 1)
        {
            cheaperWeapon.SetIsActive();
        }
        upgrades.Add(cheaperWeapon);

        hacker = new Upgrade("Quantum hacking module", "Devices with advanced security can be hacked","Sophisticated cryptoanalitical quantum algorithms enables avatar to access and operate even the most secure devices.", 25, false );
        if (PlayerPrefs.GetInt("hacker", 0) == 1)
        {
            hacker.SetIsActive();
        }
        upgrades.Add(hacker);

        foreach (Upgrade upgrade in upgrades)
        {
            GameObject clone = Instantiate(scrollable);
            clone.transform.SetParent(scrollableParent.transform, false);
            clone.GetComponent<UpdateTextFields>().SetFields(upgrade.GetLabel(), upgrade.GetShortDescription(), upgrade.GetCost().ToString(), upgrade.GetIsActive());
            // Each row moves to the top as it is added, so the list shows the upgrades in reverse
            // order: the hacking module first, the charger last.
            clone.transform.SetAsFirstSibling();
            upgrade.SetGuiListObject(clone);

            // Add throws on a repeated label, which would abort Start before the remaining rows
            // are indexed.
            details.Add(upgrade.GetLabel(), upgrade);
        }
    }

    /// <summary>
    /// Relies on isOpen, which only Show and Close change.
    /// </summary>
    public void Toggle()
    {
        if (!isOpen)
        {
            Show();
        } else
        {
            CloseWindow();
        }
    }

    public bool IsOpen()
    {
        return isOpen;
    }

    public void Show()
    {
        currentExpPoints.text = ExpManager.Instance.GetPoints().ToString();
        if (!inMenu)
        {
            WindowsManager.Instance.Show("Upgrades");
        }
        LorraNex.UpgradesScreen.Instance.Show();
        isOpen = true;
    }

    /// <summary>
    /// Outside the menu the WindowsManager window is closed as well; Close alone only hides the
    /// upgrades screen and the selection.
    /// </summary>
    public void CloseWindow()
    {
        if (!inMenu)
        {
            WindowsManager.Instance.Close();
        }
        Close();
    }

    public void ShowDetails(string label)
    {
        purchaseBox.SetActive(true);

        currentExpPoints.text = ExpManager.Instance.GetPoints().ToString();
        // Throws KeyNotFoundException if the label was not registered in Start.
        Upgrade upgrade = details[label];
        if (lastSelected != null)
        {
            lastSelected.GetGuiListObject().GetComponent<HighlightActiveListElement>().Highlight(false);
        }
        upgrade.GetGuiListObject().GetComponent<HighlightActiveListElement>().Highlight(true);

        lastSelected = upgrade;
        longDescription.text = upgrade.GetLongDescription();
        // Clearing first keeps the button from also buying the previously selected upgrade; owned
        // or unaffordable upgrades leave it with no listener.
        purchaseButton.onClick.RemoveAllListeners();
        cost.text = "Cost: " + upgrade.GetCost().ToString();

        if (upgrade.GetIsActive()) {
            button.SetActive(false);
            longDescription.text = "<color=#99FF99>[ALREADY OWNED]</color> \n\n" + upgrade.GetLongDescription();
        } else
        {
            button.SetActive(true);
            // Example: with 60 points the 25-point hacking module can be bought, while the
            // 80-point charger gets a disabled button.
            if (ExpManager.Instance.GetPoints() >= upgrade.GetCost())
            {
                purchaseButton.GetComponent<LorraNex.UpgradesButton>().EnableUpgrades();
                purchaseButton.onClick.AddListener(() =>
                {
                    Purchase(upgrade);
                });
            } else
            {
                purchaseButton.GetComponent<LorraNex.UpgradesButton>().DisableUpgrades();
            }
        }
    }

    /// <summary>
    /// Relies on ShowDetails having wired the button only when the points covered the cost.
    /// </summary>
    public void Purchase(Upgrade upgrade)
    {
        // This shows the balance before the cost is spent; the closing ShowDetails call refreshes
        // it afterwards.
        currentExpPoints.text = ExpManager.Instance.GetPoints().ToString();

        button.SetActive(false);
        if (upgrade.GetLabel() == "Widened CHRGR-terminal")
        {
            PlayerPrefs.SetInt("upgradesFastCharger", 1);
            if (!inMenu)
            {
                MessageKit.post(Events.FastCharger);
            }
        } else if (upgrade.GetLabel() == "Phase-independent capacitors")
        {
            PlayerPrefs.SetInt("maxEnergyOnStart", 1);
            if (!inMenu)
            {
                // Refills current health to the current maximum.
                playerHandler.Health.Set(playerHandler.MaxHealth.Get());
            }
        } else if (upgrade.GetLabel() == "Efficient expansive bio-cells")
        {
            PlayerPrefs.SetInt("maxHealth", 1);
            if (!inMenu)
            {
                playerHandler.MaxHealth.Set(1.2f);
            }
        } else if (upgrade.GetLabel() == "Refractors enhancements")
        {
            PlayerPrefs.SetInt("cheaperWeapon", 1);
            if (!inMenu)
            {
                MessageKit.post((int)EventID.cheaperWeaponUnlocked);
            }
        } else if (upgrade.GetLabel() == "Quantum hacking module")
        {
            PlayerPrefs.SetInt("hacker", 1);
            if (!inMenu)
            {
                MessageKit.post(42);
            }
        }

        ExpManager.Instance.BuyUpgrade(upgrade.GetCost());

        MasterAudio.PlaySound("GUI", 1f, null, 0f, "upgradePurchased");
        // Marking the upgrade active before redrawing lets SetFields hide the inactive overlay and
        // lets ShowDetails show the owned notice with the buy button hidden.
        upgrade.SetIsActive();
        upgrade.GetGuiListObject().GetComponent<UpdateTextFields>().SetFields(upgrade.GetLabel(), upgrade.GetShortDescription(), upgrade.GetCost().ToString(), upgrade.GetIsActive());

        ShowDetails(upgrade.GetLabel());
    }

    /// <summary>
    /// Removes only the highlight; lastSelected is kept, so the next ShowDetails still clears it
    /// first.
    /// </summary>
    public void Close()
    {
        LorraNex.UpgradesScreen.Instance.Close();
        isOpen = false;
        purchaseBox.SetActive(false);

        if (lastSelected != null)
        {
            lastSelected.GetGuiListObject().GetComponent<HighlightActiveListElement>().Highlight(false);
        }
    }
}
