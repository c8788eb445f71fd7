using UnityEngine;

/// <summary>
/// Shows one view at a time. Switching walks the current view out and destroys it, then loads the
/// next view from its setting, lets it preload, and walks it in. Button events go to the current
/// view while no dialog is shown.
/// </summary>
public static class ViewController
{
    const float WALK_DURATION = 0.3f;
    static View currentView;

    public static View current
    {
        get { return currentView; }
    }

    public static void SwitchView(ViewIndex viewIndex)
    {
        SwitchView(viewIndex, new ViewData());
    }

    public static void SwitchView(ViewIndex viewIndex, string key, object value)
    {
        ViewData viewData = new ViewData();
        viewData.SetParam(key, value);
        SwitchView(viewIndex, viewData);
    }

    static void SwitchView(ViewIndex viewIndex, ViewData viewData)
    {
        View previousView = currentView;
        currentView = null;
        if (previousView != null)
        {
            previousView.WalkOut(() =>
            {
                Object.Destroy(previousView.gameObject);
                LoadView(viewIndex, viewData);
            }, WALK_DURATION);
        }
        else
        {
            LoadView(viewIndex, viewData);
        }
    }

    static void LoadView(ViewIndex viewIndex, ViewData viewData)
    {
        ViewSetting viewSetting = RSProductionData.Get().viewSettingDict[viewIndex];
        View view = PrefabLoader.Load<View>(viewSetting.prefabId, Game.GetActivity().viewLayer_T);
        view.Setup(viewData);
        currentView = view;
        view.OnPreLoading(() => view.WalkIn(view.OnWalkedIn, WALK_DURATION));
    }

    public static void OnButtonEventListener(ButtonEventId buttonEventId, TouchEvent touchEvent, Button button)
    {
        if (currentView == null || DialogController.isShowing)
        {
            return;
        }
        currentView.OnButtonEvent(button, buttonEventId, touchEvent);
    }
}
