/*
 * Shows or hides the highlight object it was given, for one list row.
 */
using UnityEngine;

public class HighlightActiveListElement : MonoBehaviour
{
    [SerializeField] private GameObject highlight;

    public void Highlight(bool on)
    {
        highlight.SetActive(on);
    }
}
