using UnityEngine;
using UnityEngine.UI;

namespace LorraNex
{
    /// <summary>
    /// Tints the Text on its object whenever enabled. MyQueue enables one speaker's gradient and
    /// disables the other, so the last one enabled sets the colour.
    /// </summary>
    public class Gradient : MonoBehaviour
    {
        [SerializeField] private Color color = Color.white;

        private void OnEnable()
        {
            GetComponent<Text>().color = color;
        }
    }
}
