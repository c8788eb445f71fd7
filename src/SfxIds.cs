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
    BUY_VIA_DIAMOND,
    FX_JUMP_01,
    FX_JUMP_02,
    FX_LAND_01,
    FX_DIVE_02,
    ITEM_SHIELD_BLOCK,
    ITEM_BOOTS_SPEEDUP,
    ITEM_MAGICARROW_HIT,
    ITEM_AXE_HIT,
    ITEM_FIRESPITTER_HIT,
    ITEM_FLOWER_HIT,
    ITEM_SHIELD_ACTIVE
}
