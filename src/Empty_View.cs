/*
 * A contentless view: on walk-in it invokes the Action stored in its view data under
 * SWITCH_ACTION_KEY, if present.
 */
using UnityEngine;
using System;

public class Empty_View : View
{
	public const string SWITCH_ACTION_KEY = "SWITCH_ACTION_KEY";
	
	public Empty_View ()
		: base()
	{
		
	}
	
	protected override ViewIndex _GetViewIndex()
	{
		return ViewIndex.EMPTY;
	}
	
	
	public override void OnWalkedIn()
	{
		base.OnWalkedIn ();
		
		var switchAction = _viewData.GetParam<Action>(SWITCH_ACTION_KEY);
		
		if (switchAction != null) {
			switchAction ();
		}
	}
}
