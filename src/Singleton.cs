using UnityEngine;

/// <summary>
/// The one live component of type T, made on a GameObject of its own on first use. Once it is
/// destroyed, the next Instance makes a new one.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance {
		get {
			if( _instance == null ) {
				_instance = new GameObject( typeof( T ).Name ).AddComponent<T>();
			}
			return _instance;
		}
	}

	public virtual void OnDestroy() {
		_instance = null;
	}
}
