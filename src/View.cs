using System;

/// <summary>
/// A whole screen. It is loaded, preloads what it needs, walks in, and is told when it has walked
/// in.
/// </summary>
public abstract class View : UIComponent
{
    protected ViewData _viewData;

    protected abstract ViewIndex _GetViewIndex();

    public ViewIndex viewIndex
    {
        get { return _GetViewIndex(); }
    }

    public void Setup(ViewData viewData)
    {
        _viewData = viewData;
    }

    public virtual void OnPreLoading(Action onComplete)
    {
        onComplete();
    }

    public virtual void OnWalkedIn()
    {
    }
}
