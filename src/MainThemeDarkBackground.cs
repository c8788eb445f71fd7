/*
 * Dark main-theme background holding only a scrolling boxes layer. Setup hides the boxes, walk-in
 * raises their alpha toward the 0.2 base by the tween offset, and walk-out lowers it with 0.3 in
 * place of 1.
 */
using UnityEngine;
using System;

public class MainThemeDarkBackground : BackgroundTemplate {
	public tk2dTiledSprite boxesSprite;
	
	public Transform boxes_T;
	
	float counter;
	
	Color boxesColor = new Color( 0.47f, 0.35f, 0.2f, 0.2f );
	
	public float xOffset = 20;
	public float maxWidth = 160;
	
	public override void OnSetup() {
		boxesSprite.color = new Color( boxesColor.r, boxesColor.g, boxesColor.b, 0 );
	}
	
	public override void OnWalkIn( Action onWalkInCompleted ) {
		Common.iTweenChange( gameObject, 1f,
			(float offset) => {
				boxesSprite.color = new Color( boxesColor.r, boxesColor.g, boxesColor.b, boxesColor.a * offset );
			},
			onWalkInCompleted );
	}
	
	public override void OnWalkOut( Action onWalkOutCompleted ) {
		Common.iTweenChange( gameObject, 0.3f,
			(float offset) => {
				boxesSprite.color = new Color( boxesColor.r, boxesColor.g, boxesColor.b, boxesColor.a * (1f - offset) );
			},
			onWalkOutCompleted );
	}
	
	void FixedUpdate() {
		// Position is the counter times xOffset, pulled back by maxWidth once it reaches plus or
		// minus maxWidth, and the counter is recomputed to match; with 20 and 160 it wraps every 8
		// time units.
		counter += Time.deltaTime;
		
		float totalOffset = counter * xOffset;
		
		if( totalOffset >= maxWidth ) {
			totalOffset -= maxWidth;
			counter = totalOffset / xOffset;
		}
		
		if( totalOffset <= -maxWidth ) {
			totalOffset += maxWidth;
			counter = totalOffset / xOffset;
		}
			
		boxes_T.localPosition = new Vector3( totalOffset, 0f, 0f );
	}
}
