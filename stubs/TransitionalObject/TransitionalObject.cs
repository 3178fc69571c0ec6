// Stand-in for the TransitionalObject UI transition: shows and hides its object.
using UnityEngine;

public class TransitionalObject : MonoBehaviour
{
    public void TriggerTransition()
    {
        gameObject.SetActive(true);
    }

    public void TriggerFadeOut()
    {
        gameObject.SetActive(false);
    }
}
