/*
 * Shows one background at a time and replaces it by building a prefab for the requested id and
 * walking it in over the shown one. The static entry points all go through a single instance
 * created on first use, which loads its prefab under the activity, scales it by the camera ratios
 * and gives both canvases the base camera. The two canvases trade roles. The incoming template
 * goes on the free canvas and walks in, then the old template walks out and is destroyed. Only
 * then do the canvases swap, so the new one counts as current.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class BackgroundController : iMono {
	static BackgroundController _instance;
	/// <summary>
	/// Any static call creates the instance, and Init runs straight after loading so both canvases
	/// have a camera and a role before the first load.
	/// </summary>
	static BackgroundController instance {
		get {
			if( _instance == null ) {
				_instance = PrefabLoader.Load<BackgroundController>( PrefabID.BackgroundController_Prefab,
					Game.GetActivity().transform, new Vector3( 0f, 0f, 0f ) );
				_instance.transform.localScale = new Vector3( Game.GetActivityCamera().ratio, Game.GetDialogCamera().ratio, 1f );
				_instance.Init();
			}
			return _instance;
		}
	}
	
	public Canvas canvas01;
	public Canvas canvas02;
	
	public BackgroundTemplate currentTemplate;
	
	Canvas currentCanvas;
	Canvas freeCanvas;
	
	BackgroundId currentBackgroundId;
	
	/// <summary>
	/// Maps each id to a prefab name under Resources/Backgrounds; an id with no entry, such as
	/// NONE, makes the dictionary lookup throw KeyNotFoundException.
	/// </summary>
	Dictionary<BackgroundId, string> map = new Dictionary<BackgroundId, string>() {
		{ BackgroundId.MAIN_THEME_BRIGHT, "MainThemeBright_BackgroundPrefab" },
		{ BackgroundId.MAIN_THEME_DARK, "MainThemeDark_BackgroundPrefab" },
		
		{ BackgroundId.LANDING, "LandingTheme_BackgroundPrefab" },
		
		{ BackgroundId.THEME01, "Theme01_BackgroundPrefab" },
		{ BackgroundId.THEME02, "Theme02_BackgroundPrefab" }
	};
	
	private void Init() {
		canvas01.worldCamera = Game.GetBaseCamera().GetComponent<Camera>();
		canvas02.worldCamera = Game.GetBaseCamera().GetComponent<Camera>();
		
		freeCanvas = canvas01;
		// Canvas02 starts as current while still empty, so the first load finds no current
		// template and only swaps.
		currentCanvas = canvas02;
	}
	
	public static void LoadBackbround( BackgroundId backgroundId ) {
		instance._LoadBackbround( backgroundId );
	}
	
	void _LoadBackbround( BackgroundId backgroundId ) {
		if( currentBackgroundId == backgroundId )
			return;
		
		if( backgroundId.Equals( BackgroundId.NONE ) )
			return;
		
		// The id is stored before the walk-in starts, so a second request for it during the
		// transition returns early.
		currentBackgroundId = backgroundId;
		
		// Roles swap after every transition, so the distances are set again each time: the free
		// canvas, at 2900, sits nearer the camera than the current one, at 2950.
		currentCanvas.planeDistance = 2950;
		freeCanvas.planeDistance = 2900;
		
		BackgroundTemplate template = GetTemplate( backgroundId );
		if( template == null )
			return;
		
		// GetTemplate parents the template to the controller; here it moves onto the free canvas,
		// and its position and scale are reset for that parent.
		template.transform.parent = freeCanvas.transform;
		template.transform.localPosition = Vector3.zero;
		template.transform.localScale = Vector3.one;
		
		// The new template finishes walking in before the old one walks out, and the old object is
		// destroyed before currentTemplate is replaced; ExchangeCanvas runs last in both branches,
		// so the canvas holding the new template becomes current.
		template.OnWalkIn( () => {
			if( currentTemplate != null ) {
				currentTemplate.OnWalkOut( () => {
					UnityEngine.Object.DestroyObject( currentTemplate.gameObject );
					currentTemplate = template;
					ExchangeCanvas();
				});
			}
			else {
				currentTemplate = template;
				ExchangeCanvas();
			}
		});
	}
	
	void ExchangeCanvas() {
		Canvas temp = freeCanvas;
		freeCanvas = currentCanvas;
		currentCanvas = temp;
	}
	
	BackgroundTemplate GetTemplate( BackgroundId backgroundId ) {
		// A prefab without a BackgroundTemplate component is destroyed and null is returned, which
		// makes the caller drop the transition.
		GameObject templateObject = (GameObject)UnityEngine.Object.Instantiate( Resources.Load( "Backgrounds/" + map[backgroundId] ) );
		BackgroundTemplate template = templateObject.GetComponent<BackgroundTemplate>();
		
		if( template == null ) {
			UnityEngine.Object.DestroyObject( templateObject );
			return null;
		}
		
		template.name = "[BC]" + templateObject.name;
		template.transform.parent = transform;
		template.transform.localPosition = Vector3.zero;
		template.transform.localEulerAngles = Vector3.zero;
		template.transform.localScale = Vector3.one;
		
		// OnSetup puts the template in its starting state, such as zero alpha, before it is
		// reparented and walked in.
		template.OnSetup();
		
		return template;
	}
	
	public static void ActivateBackground( bool activate ) {
		instance._ActivateBackground( activate );
	}
	
	void _ActivateBackground( bool activate ) {
		// Until a template has been loaded, activation requests are dropped.
		if( currentTemplate != null )
			currentTemplate.gameObject.SetActive( activate );
	}
	
	public static void SetBrightness( bool darken ) {
		instance._SetBrightness( darken );
	}
	
	void _SetBrightness( bool darken ) {
		// Only the bright main theme supports dimming; for any other id this call does nothing.
		// While the bright theme fades in, the outgoing template is still current and is left alone.
		if( currentBackgroundId == BackgroundId.MAIN_THEME_BRIGHT && currentTemplate is MainThemeBrightBackground )
			( (MainThemeBrightBackground)currentTemplate ).SetBrightness( darken );
	}
}
