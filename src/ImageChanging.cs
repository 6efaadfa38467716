/*
 * Flickers between this object's mesh and afterObject's every 0.5 s while the component is
 * enabled. ChangeImage swaps the two renderers and reschedules itself with Invoke.
 */
using UnityEngine;

public class ImageChanging : MonoBehaviour {

	public GameObject afterObject;
	/// <summary>
	/// Set by OnDisable, so the next pending ChangeImage call returns without rescheduling and the
	/// loop ends.
	/// </summary>
	bool StopChangingImage;
	// Use this for initialization
	void Start () 
	{
		
	}
	public void ChangeImage(){
		if (!StopChangingImage) 
		{
			if (gameObject.GetComponent<MeshRenderer>().enabled) 
			{
				gameObject.GetComponent<MeshRenderer>().enabled = false;
				afterObject.GetComponent<MeshRenderer>().enabled = true;

				Invoke ("ChangeImage", 0.5f);
			} 
			else 
			{
				gameObject.GetComponent<MeshRenderer>().enabled = true;
				afterObject.GetComponent<MeshRenderer>().enabled = false;

				Invoke ("ChangeImage", 0.5f);
			}
		}
	}

	void OnEnable()
	{
		StopChangingImage = false;
		ChangeImage();
	}

	void OnDisable()
	{
		StopChangingImage = true;
	}
}
