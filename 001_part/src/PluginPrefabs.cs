using UnityEngine;

public class PluginPrefabs : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Keeps the plugin object across scene loads; Main checks for it by its "(Clone)" name so
		// only one is created.
		DontDestroyOnLoad(this);
	}
	
	void OnDisable () {
	
	}
}
