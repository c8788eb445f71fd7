/*
 * Landing background that changes only the sliced sprite's alpha and keeps the RGB it already has.
 * Setup makes it transparent, walk-in sets alpha to the tween offset and walk-out sets it to one
 * minus the offset, both passing 1 to Common.iTweenChange.
 */
using UnityEngine;
using System;

public class LandingThemeBackground : BackgroundTemplate {
	public tk2dSlicedSprite backgroundSprite;
	
	public override void OnSetup() {
		backgroundSprite.color = new Color( backgroundSprite.color.r, backgroundSprite.color.g, backgroundSprite.color.b, 0f );
	}
	
	public override void OnWalkIn( Action onWalkInCompleted ) {
		Common.iTweenChange( gameObject, 1f,
			(float offset) => {
				backgroundSprite.color = new Color( backgroundSprite.color.r, backgroundSprite.color.g, backgroundSprite.color.b, offset );
			},
			onWalkInCompleted );
	}
	
	public override void OnWalkOut( Action onWalkOutCompleted ) {
		Common.iTweenChange( gameObject, 1f,
			(float offset) => {
				backgroundSprite.color = new Color( backgroundSprite.color.r, backgroundSprite.color.g, backgroundSprite.color.b, 1 - offset );
			},
			onWalkOutCompleted );
	}
}
