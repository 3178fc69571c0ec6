using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen Image. While fadeIn is set its alpha falls toward 0 (the scene shows); otherwise
/// it rises toward 1 (black). With the default speed either way takes 0.5 s.
/// </summary>
public class ScreenFader : CustomSingleton<ScreenFader>
{
    public bool fadeIn = true;

    [SerializeField] private float fadeSpeed = 2f;

    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    private void Update()
    {
        // A fader made because the scene had none has no Image to fade.
        if (image == null)
            return;

        Color c = image.color;
        float alpha = Mathf.MoveTowards(c.a, fadeIn ? 0f : 1f, fadeSpeed * Time.deltaTime);
        image.color = new Color(c.r, c.g, c.b, alpha);
    }
}
