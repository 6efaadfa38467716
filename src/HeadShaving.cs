/*
 * Runs the head-shaving scene as three tool stages: cream, razor, then tissue. Each press method
 * works once per stage through its Pressable flag, shows the held tool and makes it DragSprite.
 * Update then moves DragSprite to the pointer while the mouse is held. FoamCollider calls
 * EnableRazor, EnableTissue and EnableNextButton to end each stage, clearing DragSprite and
 * opening the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class  HeadShaving: MonoBehaviour
{
	public Canvas myCanvas;
	Vector2 pos;
	
	public GameObject bg;
	public GameObject nextButton;

	public GameObject hair;


	public GameObject Characters;

	
	public GameObject DragSprite;
	
	
	public GameObject CreamBtn;
	public GameObject creamGP;
	public GameObject applyFoam;

	public GameObject shaveFoam;
	public GameObject RazorBtn;
	public GameObject RazorGP;
	
	public GameObject tissueBtn;
	public GameObject tissueGP;
	
	public GameObject earFoam1;
	public GameObject earFoam2;
	public GameObject earFoam3;
	

	public Vector2 aPosition1 = new Vector2(3.0f,3.0f);
	public bool CreamPressable;
	public bool RazorPressable;
	public bool tissuePressable;

	public GameObject sceneEndParticles;
	// Use this for initialization
	void Start ()
	{

		FirebaseAnalytics.LogEvent ("HairCuttingScene");
		// Resets the shared foam counter that FoamCollider raises and lowers, so the stage
		// thresholds start from zero.
		GameManager.Instance.FoamCollided = 0;
		//set the character and hair

		Characters.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive(true);
		hair.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);

	}
	
	
	// Update is called once per frame
	void Update ()
	{
		// Converts the pointer into the canvas's local space through its camera, then back to
		// world space, so the held tool tracks the pointer on this canvas.
		if (Input.GetMouseButton(0) && DragSprite!=null)
		{
			RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
			DragSprite.transform.position = myCanvas.transform.TransformPoint(pos);
		}
	}
	
	public void CreamPressed () {
		if (CreamPressable) {
			Debug.Log ("pressed");
			
			CreamPressable=false;
			CreamBtn.SetActive(false);
			creamGP.SetActive(true);
			
			DragSprite = creamGP;
		}
	}
	public void RazorPressed () {
		if (RazorPressable) {
			Debug.Log ("pressed");
			
			RazorPressable=false;
			RazorBtn.SetActive(false);
			RazorGP.SetActive(true);
			
			DragSprite = RazorGP;
		}
	}
	public void tissuePressed () {
		if (tissuePressable) {
			Debug.Log ("pressed");
			tissuePressable=false;
			tissueBtn.SetActive(false);
			tissueGP.SetActive(true);
			
			DragSprite = tissueGP;
		}
	}
	
	
	public void changeScene()
	{
		Application.LoadLevel ("operationScene");
	}
	
	public void BackClick()
	{
		Application.LoadLevel ("CheckUp");
	}
	
	public void EnableRazor ()
	{
		
		// Dropping the drag target first stops Update from moving the cream after it is hidden.
		DragSprite =null;
		hair.SetActive(false);
		creamGP.SetActive(false);
		
		RazorBtn.SetActive(true);
		RazorPressable =true;
		shaveFoam.SetActive(true);
		applyFoam.SetActive(false);
	}
	
	public void EnableTissue ()
	{
		// Turns on the ear foam colliders so the tissue can hit them in this stage.
		earFoam1.GetComponent<BoxCollider2D>().enabled = true;
		earFoam2.GetComponent<BoxCollider2D>().enabled= true;
		earFoam3.GetComponent<BoxCollider2D>().enabled= true;
		DragSprite =null;
		RazorGP.SetActive(false);
		tissueBtn.SetActive(true);
		tissuePressable =true;
		shaveFoam.SetActive(false);
	}
	
	public void EnableNextButton ()
	{
		DragSprite =null;
		tissueGP.SetActive(false);
		nextButton.SetActive(true);
		sceneEndParticles.SetActive (true);
	}
	
	
}
