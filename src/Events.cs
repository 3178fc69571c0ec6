/// <summary>
/// MessageKit message ids. CenterText carries a string to show in the middle of the screen.
/// </summary>
public static class Events
{
    public const int CenterText = 15;
    public const int FastCharger = 39;
}
