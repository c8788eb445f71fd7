/// <summary>
/// The sound effects.
/// </summary>
public enum SfxIds
{
    FX_JUMP_01,
    FX_JUMP_02,
    FX_LAND_01,
    FX_DIVE_02,
    ITEM_SHIELD_BLOCK,
    ITEM_BOOTS_SPEEDUP,
    ITEM_MAGICARROW_HIT,
    ITEM_AXE_HIT,
    ITEM_FIRESPITTER_HIT,
    ITEM_FLOWER_HIT
}
