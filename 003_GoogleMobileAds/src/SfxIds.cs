/// <summary>
/// The sound effects that the game plays by id.
/// </summary>
public enum SfxIds
{
    UI_UNBOX,
    UI_EGG_OPEN,
    UI_EGG_DRAW,
    UI_EGG_RAISE,
    UI_EGG_SHAKE,
    UI_EGG_GROUND,
    UI_COIN_USE,
    UI_FairyLevelUP,
    BUY_VIA_COIN,
    BUY_VIA_DIAMOND
}
