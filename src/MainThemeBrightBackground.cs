/*
 * Bright main-theme background: a tinted backdrop, a ground sprite and a boxes layer that scrolls
 * horizontally. Setup places the ground and hides the boxes and the ground. Walk-in raises both to
 * their 0.2 base alpha, scaled by the tween offset, and walk-out lowers them again, passing 0.3
 * where walk-in passes 1. SetBrightness tints the backdrop between its full base colour and 0.8 of
 * it.
 */
using UnityEngine;
using System;

public class MainThemeBrightBackground : BackgroundTemplate {
	public tk2dSlicedSprite backgroundSprite;
	public tk2dTiledSprite boxesSprite;
	public tk2dSprite groundSprite;
	
	public Transform boxes_T;
	
	float counter;
	
	/// <summary>
	/// Base backdrop colour, 240/235/225 out of 255; SetBrightness multiplies each RGB channel by
	/// one factor.
	/// </summary>
	Color bgColor = new Color32( 240, 235, 225, 255 );
	Color boxesColor = new Color( 0.47f, 0.35f, 0.2f, 0.2f );
	Color groundColor = new Color( 0.47f, 0.35f, 0.2f, 0.2f );
	
	public float xOffset = 20;
	public float maxWidth = 160;

	public override void OnSetup() {
		// Sits 150 units below centre, plus half the camera's extended height.
		groundSprite.transform.localPosition = new Vector3( 0f, -(150 + Game.GetActivityCamera().extendedHeight / 2), 0 );
		
		boxesSprite.color = new Color( boxesColor.r, boxesColor.g, boxesColor.b, 0 );
		groundSprite.color = new Color( groundColor.r, groundColor.g, groundColor.b, 0 );
	}
	
	public override void OnWalkIn( Action onWalkInCompleted ) {
		Common.iTweenChange( gameObject, 1f,
			(float offset) => {
				boxesSprite.color = new Color( boxesColor.r, boxesColor.g, boxesColor.b, boxesColor.a * offset );
				groundSprite.color = new Color( groundColor.r, groundColor.g, groundColor.b, groundColor.a * offset );
			},
			onWalkInCompleted );
	}
	
	public override void OnWalkOut( Action onWalkOutCompleted ) {
		Common.iTweenChange( gameObject, 0.3f,
			(float offset) => {
				boxesSprite.color = new Color( boxesColor.r, boxesColor.g, boxesColor.b, boxesColor.a * (1f - offset) );
				groundSprite.color = new Color( groundColor.r, groundColor.g, groundColor.b, groundColor.a * (1f - offset) );
			},
			onWalkOutCompleted );
	}
	
	public void SetBrightness( bool darken ) {
		// The red channel over the base red is the current brightness factor, so an interrupted
		// fade resumes from where it stopped.
		float from = backgroundSprite.color.r / bgColor.r;
		
		// Stops any running tween on the sprite, so the new one is the only tween writing its
		// colour.
		iTween.Stop( backgroundSprite.gameObject );
		
		if( darken ) {
			// Example: darkening from full brightness tweens from 1 to 0.8 and ends at about
			// 192/188/180 out of 255, with alpha forced to 1.
			iTween.ValueTo( backgroundSprite.gameObject, iTween.Hash( "time", 0.3f, "from", from, "to", 0.8f, "onupdate", (Action<object>)( (newVal) => {
				float val = (float)newVal;
				backgroundSprite.color = new Color( bgColor.r * val, bgColor.g * val, bgColor.b * val, 1f );
			} ) ) );
		}
		else {
			iTween.ValueTo( backgroundSprite.gameObject, iTween.Hash( "time", 0.3f, "from", from, "to", 1f, "onupdate", (Action<object>)( (newVal) => {
				float val = (float)newVal;
				backgroundSprite.color = new Color( bgColor.r * val, bgColor.g * val, bgColor.b * val, 1f );
			} ) ) );
		}
	}
	
	void FixedUpdate() {
		// counter is elapsed time, since Time.deltaTime reads the fixed step inside FixedUpdate,
		// and xOffset is the speed in units per second; with 20 and 160, a counter of 8.05 gives
		// 161, which wraps to 1 with the counter reset to 0.05.
		counter += Time.deltaTime;
		
		float totalOffset = counter * xOffset;
		
		if( totalOffset >= maxWidth ) {
			totalOffset -= maxWidth;
			counter = totalOffset / xOffset;
		}
		
		// Mirror of the wrap above for a negative xOffset: with -20, a counter of 8.05 gives -161,
		// which becomes -1 with the counter reset to 0.05.
		if( totalOffset <= -maxWidth ) {
			totalOffset += maxWidth;
			counter = totalOffset / xOffset;
		}
			
		boxes_T.localPosition = new Vector3( totalOffset, 0f, 0f );
	}
}
