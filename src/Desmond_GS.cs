using Data;

/// <summary>
/// Desmond's skill: takes the item (param2) from the racer (param1) that held it when the skill was
/// used, if that racer still holds it.
/// </summary>
public class Desmond_GS : GameplaySkillBase
{
    public override void _OnFire()
    {
        Player target = match.players.Find(player => player.searchKey.ToString() == playerSkillData.param1);
        if (target != null && target.characterData.haveItem && target.characterData.currentItem.itemId.ToString() == playerSkillData.param2)
        {
            target.characterData.RemoveItem(false);
            owner.characterData.GetItem(int.Parse(playerSkillData.param2)).isDesmondSkill = true;
        }
        Destroy(gameObject);
    }
}
