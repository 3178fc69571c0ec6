/// <summary>
/// MessageKit message ids, cast to int when posted. HIT_THIRD_PERSON is posted with a float.
/// 42 and 44 are skipped: UpgradesManager and PayByHealth post those.
/// </summary>
public enum EventID
{
    cheaperWeaponUnlocked = 40,
    efficientWeaponUnlocked = 41,
    HIT_THIRD_PERSON = 43,
    RESPAWN_FADE_OUT = 45
}
