using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the egg and fairy reveal on the draw platform. PlayDrawAnimation clears old models and
/// starts PlayFairyOut, which opens the egg, grows the fairy with effects and removes it. It then
/// calls onSettled and chains PlayEggDrop, which calls onComplete a second later.
/// </summary>
public class Fairy_Platform : Button
{
    public Transform fairyContainer_T;

    public Transform eggContainer_T;
    public Animator eggAnimatior;

    public void Setup()
    {
        // Starts the egg in its idle state; the draw sequence later plays Open and then Drop on
        // the same animator.
        eggAnimatior.Play("Idle");
    }

    /// <summary>
    /// Stopping coroutines first means a new draw cancels any running one, whose onSettled and
    /// onComplete then never fire; its fairy model is destroyed with it.
    /// </summary>
    public void PlayDrawAnimation(int fairyId, Action onSettled, Action onComplete)
    {
        StopAllCoroutines();
        foreach (Transform fairyModel_T in fairyContainer_T)
        {
            DestroyObject(fairyModel_T.gameObject);
        }
        StartCoroutine(PlayFairyOut(fairyId, onSettled, onComplete));
    }

    IEnumerator PlayFairyOut(int fairyId, Action onSettled, Action onComplete)
    {
        var fairy = new Data.Fairy(fairyId);

        var fairyModelController = Common.InstantiateAt<FairyModelController>(fairy.modelPrefab, fairyContainer_T);

        fairyModelController.Setup(fairyId);
        // The model is created hidden and only shown after one frame, together with the egg's Open
        // animation.
        fairyModelController.SetActive(false);

        yield return null;

        eggAnimatior.Play("Open");

        fairyModelController.SetActive(true);
        fairyModelController.PlayUnBoxAnimation();

        // Three effects follow at 0.5-second steps: egg opening, shining, then the fairy-out
        // effect attached to the model's core joint.
        yield return new WaitForSeconds(0.5f);

        GameEffects.LoadEffect(GameEffects.instance.ui_LuckyDraw_EggOpen, eggContainer_T, true);

        yield return new WaitForSeconds(0.5f);

        GameEffects.LoadEffect(GameEffects.instance.ui_LuckyDraw_Shinning, eggContainer_T, true);

        yield return new WaitForSeconds(0.5f);

        GameEffects.LoadEffect(GameEffects.instance.ui_LuckyDraw_FairyOut, fairyModelController.coreJoint_T, true);

        Common.iTweenChange(this.gameObject, 0.5f,
            (offset) =>
            {
                // Over 0.5 seconds the scale eases from 0 to 8 with a cubic ease-out.
                var scaleVal = Easing.EaseOutCubic(0, 8, offset);
                fairyModelController.transform.localScale = new Vector3(scaleVal, scaleVal, scaleVal);
            }
        );

        // The model stays 3.5 seconds after the last effect, about 5 seconds after the egg opens,
        // before it is destroyed and onSettled runs.
        yield return new WaitForSeconds(3.5f);
        DestroyObject(fairyModelController.gameObject);

        onSettled();

        // The drop runs as its own coroutine, but StopAllCoroutines in PlayDrawAnimation still
        // cancels it.
        StartCoroutine(PlayEggDrop(onComplete));
    }



    IEnumerator PlayEggDrop(Action onComplete)
    {
        eggAnimatior.Play("Drop");

        yield return new WaitForSeconds(1);

        onComplete();
    }

    public void PlayClickEffect()
    {
        GameEffects.LoadEffect(GameEffects.instance.ui_LuckyDraw_OnClick, eggContainer_T, true);
    }
}
