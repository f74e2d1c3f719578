/*
 * Shows a full-width square splash texture while scenes load. It hides the texture when the
 * load-finished event fires and shows it again before the next load. In build scene 1 it also
 * starts loading the requested scene.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	public Texture theTexture;
	
	private bool doShow = true;
	
	private void OnLevelWasLoaded()
	{
		// Subscribes only when the event has no handlers at all.
		if (EventManager.onSceneLoadFinished == null)
		{
			EventManager.onSceneLoadFinished += SetDoShowToFalse;
		}
		if (EventManager.onBeforeLevelLoading == null)
		{
			EventManager.onBeforeLevelLoading += SetDoShowToTrue;
		}
	}
	
	void Start()
	{	
		if(EventManager.onSceneLoadFinished == null)
		{
			EventManager.onSceneLoadFinished += SetDoShowToFalse;
		}
		
		if(EventManager.onBeforeLevelLoading == null)
		{
			EventManager.onBeforeLevelLoading += SetDoShowToTrue;
		}
		
		if(Application.loadedLevel == 1) {
			SetDoShowToTrue();
			
			if(string.IsNullOrEmpty(Main.LevelToLoad))
			{
				Application.LoadLevel(0);
			}
			else {
				Application.LoadLevel(Main.LevelToLoad);
			}
		}
	}
	
	void OnGUI()
	{
		if(doShow) {
			// The square is centred vertically. On 1024x768, y = (768-1024)/2 = -128, so it
			// overflows the top and bottom.
			GUI.DrawTexture(
				new Rect(				
					0, 
					(Screen.height - Screen.width)/2f, 
					Screen.width, 
					Screen.width), 
				theTexture);
		}
	}
	
	private void SetDoShowToTrue()
	{
		doShow = true;
	}
	
	private void SetDoShowToFalse()
	{
		doShow = false;
	}
}
