using UnityEngine;

/// <summary>
/// Keeps actions until the player comes back to the game, then runs each of them once.
/// </summary>
public class WaitForReturn : Singleton<WaitForReturn> {
	private System.Action _actions;

	public static void Do( System.Action action ) {
		Instance._actions += action;
	}

	public void OnApplicationPause( bool pause ) {
		if( pause || _actions == null ) {
			return;
		}
		System.Action actions = _actions;
		_actions = null;
		actions();
	}
}
