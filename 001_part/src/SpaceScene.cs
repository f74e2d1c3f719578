using UnityEngine;

public class SpaceScene : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		this.transform.parent = CameraGame.Get().transform;
		this.transform.localEulerAngles = Vector3.zero;
		// Held 25.1 units in front of the camera with no rotation of its own, so it moves with the
		// camera.
		this.transform.localPosition = new Vector3(0, 0, 25.1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
