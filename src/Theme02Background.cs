/*
 * Single white-tinted sprite faded by alpha alone: transparent after setup, alpha equal to the
 * tween offset on walk-in and one minus it on walk-out.
 */
using UnityEngine;
using System;

public class Theme02Background : BackgroundTemplate {
	public tk2dSprite backgroundSprite;
	
	public override void OnSetup() {
		backgroundSprite.color = new Color( 1f, 1f, 1f, 0f );
	}
	
	public override void OnWalkIn( Action onWalkInCompleted ) {
		Common.iTweenChange( gameObject, 1f,
			(float offset) => {
				backgroundSprite.color = new Color( 1f, 1f, 1f, offset );
			},
			onWalkInCompleted );
	}
	
	public override void OnWalkOut( Action onWalkOutCompleted ) {
		Common.iTweenChange( gameObject, 1f,
			(float offset) => {
				backgroundSprite.color = new Color( 1f, 1f, 1f, 1 - offset );
			},
			onWalkOutCompleted );
	}
}
