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
    AdsButton_Prefab,
    DialogPresetIcon_Prefab,
    RewardIcon_Prefab,
    DescriptionPanel_Prefab,
    Item_ListObject_Prefab,
    ListArea_Prefab,
    FairyIcon_Prefab,
    NavigationButton_Prefab,
    Social_FriendRequests_ListItem_Prefab,
    UserAvatar_Prefab,
    GameLevelIcon_Prefab
}
