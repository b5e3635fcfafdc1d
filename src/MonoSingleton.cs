using UnityEngine;

/// <summary>
/// The one T of the scene; made on a new GameObject at first use when none has woken yet.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>, new() {

	static T instance;

	public static T Instance{
		get{
			if( instance == null ){
				new GameObject( typeof(T).Name ).AddComponent<T>();
			}
			return instance;
		}
	}

	protected virtual void Awake(){
		instance = (T)this;
	}
}
