/*
 * Provides a lazily found scene instance and push-message handlers, of which only
 * OnGCMLastMessageSuccess acts, logging any non-null message.
 */
using UnityEngine;

public class App42PushLogic : MonoBehaviour {

	private static  App42PushLogic _instance;
	
	public static App42PushLogic Instance {
		get{
			if(_instance == null){
				// The scene is searched again whenever the cached reference is null, and the
				// result is null if no such component exists.
				_instance = FindObjectOfType(typeof(App42PushLogic)) as App42PushLogic;
			}
			return _instance;
		}
	}
	
	public void Start () {
	}
	
	public void StoreDeviceId(string deviceId) {
	}
	
	public void OnGCMMessageSuccess(string msg) {
	}
	
	public void OnGCMLastMessageSuccess(string msg) {
		if(msg !=null){
			Debug.Log("Push Message is Here: "+msg);
		}
	}
}
