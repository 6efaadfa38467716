/*
 * Makes a tk2d sprite pulse. Each frame the alpha drops by 0.03 until it falls below 0.01, then
 * rises by 0.03 per frame until it passes 0.99, and the cycle repeats. RGB is forced to white
 * every frame, and the pulse speed depends on frame rate.
 */
using UnityEngine;

public class FadeinOut : MonoBehaviour {

	private bool isFadeOut;
	private bool isFadein = true;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

		if(isFadein)
		{
			this.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1, this.gameObject.GetComponent<tk2dSprite>().color.a - 0.03f);
			if(this.gameObject.GetComponent<tk2dSprite>().color.a < 0.01)
			{
				isFadein = false;
				isFadeOut = true;
			}
		}
		
		if(isFadeOut)
		{
			this.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1, this.gameObject.GetComponent<tk2dSprite>().color.a + 0.03f);
			if(this.gameObject.GetComponent<tk2dSprite>().color.a > 0.99)
			{
				isFadein = true;
				isFadeOut = false;
			}
		}
	}
}
