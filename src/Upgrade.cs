/*
 * Holds one upgrade's texts, cost and ownership plus the list row created for it. UpgradesManager
 * builds these objects, reads them through the getters and sets ownership on load or purchase.
 */
using UnityEngine;

public class Upgrade
{
    private string label;
    private string shortDescription;
    private string longDescription;
    private int cost;
    private bool isActive;
    private string codeName;

    /// <summary>
    /// Null until UpgradesManager assigns the spawned row, which ShowDetails and Purchase then
    /// dereference.
    /// </summary>
    private GameObject guiListObject;

    public Upgrade(string label, string shortDescription, string longDescription, int cost, bool isActive)
    {
        this.label = label;
        this.shortDescription = shortDescription;
        this.longDescription = longDescription;
        this.cost = cost;
        this.isActive = isActive;
    }

    public string GetLabel()
    {
        return label;
    }

    public string GetShortDescription()
    {
        return shortDescription;
    }

    public string GetLongDescription()
    {
        return longDescription;
    }

    public int GetCost()
    {
        return cost;
    }

    public bool GetIsActive()
    {
        return isActive;
    }

    /// <summary>
    /// Ownership only ever moves to true; nothing here resets it.
    /// </summary>
    public void SetIsActive()
    {
        isActive = true;
    }

    public GameObject GetGuiListObject()
    {
        return guiListObject;
    }

    public void SetGuiListObject(GameObject go)
    {
        guiListObject = go;
    }
}
