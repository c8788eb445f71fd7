/// <summary>
/// Prefabs that PrefabLoader loads from Resources/Prefabs by these names.
/// </summary>
public enum PrefabID
{
    ActivityCamera_Prefab,
    BaseCamera_Prefab,
    TouchManager_Prefab,
    BackgroundController_Prefab,
    CharacterPlatform_Prefab,
    CharacterObject_Prefab,
    Register_Account_Panel_Prefab,
    Label_Prefab,
    GrowButton_Prefab,
    Dialog_Prefab,
    Empty_View_Prefab,
    Landing_View_Prefab,
    Home_View_Prefab,
    Register_SelectCharacter_View_Prefab,
    Fairy_View_Prefab,
    Item_View_Prefab,
    Social_FriendRequests_View_Prefab,
    Gameplay_View_Prefab,
    DescriptionPanel_Prefab,
    Item_ListObject_Prefab,
    ListArea_Prefab,
    HoldItemContainer_Prefab,
    Gameplay_Interface_Prefab,
    Gameplay_Interface_ItemSkillPanel_Prefab,
    Gameplay_Interface_EmotionPanel_Prefab,
    Gameplay_Interface_EmotionIcon_Prefab,
    PlayerControl_Prefab,
    Gameplay_Interface_PositionPanel_Prefab,
    Gameplay_Interface_MiniMapPanel_Prefab,
    Gameplay_Interface_MiniMapPlayerLocator_Prefab,
    Gameplay_Interface_AnnouncerPanel_Prefab,
    Gameplay_Interface_AnnouncerObject_Prefab,
    UserAvatar_Prefab
}
