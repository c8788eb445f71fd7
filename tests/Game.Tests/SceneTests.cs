/*
 * Runs single behaviours on the host: the HOME background dimming behind a dialog, Rigidbody
 * motion at fixed steps, and LightBox's shared render texture. Find picks the first active
 * component of a type, and OkDialog builds a dialog with one OK button.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Parts that run as Unity runs them: the background's dimming under dialogs, rigid bodies and the
/// light box's render texture.
/// </summary>
public class SceneTests
{
    static T Find<T>() where T : Component
    {
        foreach (GameObject o in UnityHost.Objects)
        {
            T component = o.GetComponent<T>();
            // Only objects active in the hierarchy count; null is returned when no such component
            // exists.
            if (component != null && o.activeInHierarchy) return component;
        }
        return null;
    }

    static DialogSetting OkDialog()
    {
        DialogSetting dialog = new DialogSetting();
        dialog.SetTitle("@button.ok");
        dialog.AddButton("@button.ok");
        return dialog;
    }

    [Fact]
    public void ADialogOnHomeDimsTheBrightThemeAndClosingItRestoresIt()
    {
        GameRun.StartAtHome();
        DialogController.Show(OkDialog());
        // A first dialog is opened and closed before the colour is read, so the background starts
        // settled. The next dialog scales red to 0.8 of 240/255, and closing it restores the full
        // value.
        GameRun.Do("tap OK", "wait 1");
        tk2dSlicedSprite background = Find<MainThemeBrightBackground>().backgroundSprite;
        Color baseColor = new Color32(240, 235, 225, 255);

        DialogController.Show(OkDialog());
        GameRun.Do("wait 0.4");
        Assert.Equal(baseColor.r * 0.8f, background.color.r, 3);

        GameRun.Do("tap OK", "wait 0.4");
        Assert.False(DialogController.isShowing);
        Assert.Equal(baseColor.r, background.color.r, 3);
        Assert.Empty(UnityHost.exceptions);
    }

    [Fact]
    public void RigidBodiesMoveByTheirVelocityAtEachFixedStep()
    {
        UnityHost.Reset();
        RigidbodyTest test = new GameObject("RigidbodyTest").AddComponent<RigidbodyTest>();
        test.go1 = new GameObject("go1");
        test.go1.AddComponent<Rigidbody>();
        test.go3 = new GameObject("go3");
        test.go3.AddComponent<Rigidbody>();

        // After 3.5 s there are three records, with x near 10, 20 and 30, each within 0.5.
        UnityHost.Run(3.5f);

        Assert.Equal(3, test.posRecord.Count);
        for (int i = 0; i < 3; i++) Assert.InRange(test.posRecord[i].x, 10 * (i + 1) - 0.5f, 10 * (i + 1) + 0.5f);
    }

    [Fact]
    public void TheLightBoxThatAwokeLastServesItsRenderTexture()
    {
        UnityHost.Reset();
        new GameObject("first").AddComponent<LightBox>();
        // With two LightBox objects, GetRenderTexture returns the texture of the one added second.
        LightBox last = new GameObject("last").AddComponent<LightBox>();

        Assert.NotNull(last.renderTexture);
        Assert.Same(last.renderTexture, LightBox.GetRenderTexture());
    }
}
