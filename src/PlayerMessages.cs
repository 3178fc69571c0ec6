/// <summary>
/// MessageKit message ids for what the player has destroyed. TransmissionTower counts message 8.
/// </summary>
public static class PlayerMessages
{
    public const int TransmissionGeneratorDestroyed = 8;
    public const int TurretDestroyed = 49;
}
