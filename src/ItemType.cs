/// <summary>
/// The items by their ids (1 to 11), as the race code reads them: the shield is 10 and the speed-up
/// boots 7.
/// </summary>
public enum ItemType
{
    Rocket = 1,
    MagicArrow = 2,
    BattleAxe = 3,
    FinalMissile = 4,
    Lightning = 5,
    FireSpitter = 6,
    SpeedUpBoots = 7,
    Octopus = 8,
    Bomb = 9,
    Shield = 10,
    ManEatingFlower = 11,
    // Not in the item boxes: no racer holds it in this race.
    Receipt = 12
}
