/// <summary>
/// MessageKit message ids for events the whole level hears.
/// </summary>
public static class GlobalMessages
{
    public const int Blackout = 47;
    public const int WaterPoweredOff = 48;
}
