/*
 * Abstract base for backgrounds: a setup step, plus walk-in and walk-out steps that take
 * completion callbacks.
 */
using UnityEngine;
using System;

public abstract class BackgroundTemplate : iMono {
	public abstract void OnSetup();
	public abstract void OnWalkIn( Action onWalkInCompleted );
	public abstract void OnWalkOut( Action onWalkOutCompleted );
}
