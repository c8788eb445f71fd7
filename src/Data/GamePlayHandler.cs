namespace Data
{
    /// <summary>
    /// Carries the events of a match between its players. All racers of this race play on this
    /// device, so each event goes straight on to the playground's item controller.
    /// </summary>
    public class GamePlayHandler
    {
        public void RpcFullPlayerEvent(EventPackage eventPackage)
        {
            GameplayItemController gameplayItemController = Game.GetActivity().playgroundControl.gameplayItemController;
            switch (eventPackage.type)
            {
                case EventPackageType.ITEM_FIRE:
                    gameplayItemController.PlayerFireItem(eventPackage.playerItemData);
                    break;
                case EventPackageType.CHARACTER_SKILL:
                    gameplayItemController.PlayerUseSkill(eventPackage.playerSkillData);
                    break;
                case EventPackageType.ONHIT_ITEM:
                    gameplayItemController.OnPlayerAfterHitByItem(eventPackage.player, eventPackage.playerItemData);
                    break;
                case EventPackageType.ONHIT_SKILL:
                    gameplayItemController.OnPlayerAfterHitBySkill(eventPackage.player, eventPackage.playerSkillData);
                    break;
            }
        }
    }
}
