/*
 * Runs the brain operation as a chain of steps, each showing one tool and hiding the one before.
 * Press handlers start a step by activating a tool's object and often assigning DragSprite, which
 * Update moves to the pointer while the mouse button is held. Trigger callbacks in
 * operationCollisions and relay calls from other components finish steps through the Enable and
 * Disable methods, which reveal the next tool. Boolean flags gate some handlers: the handler
 * clears its flag, and a later step sets it again.
 */
using UnityEngine;
using Firebase.Analytics;
public class OperationScene : MonoBehaviour {

	public Canvas myCanvas;
	/// <summary>
	/// Canvas-local point filled by Update each frame while dragging.
	/// </summary>
	private Vector2 pos;
	public Vector2 aPosition1 = new Vector2(3, 3);
	public GameObject bg;
	public GameObject nextButton;
	public GameObject character1;
	public GameObject Loading;
	public GameObject DragSprite;
	public GameObject Detol;
	public GameObject outerSkinLayerStatic;
	public GameObject SkinLayer;
	public GameObject SkinLayerReverseAni;
	public GameObject BrainEffectedPart;
	
	public GameObject Bottle;
	public GameObject picker;
	public GameObject pickerWCotton;
	public GameObject pickerWYellowCotton;
	public GameObject pickerWCottonAnimation;
	public GameObject cotton;
	public GameObject detolOnHead;
	
	public GameObject Marker;
	public GameObject markerGP;
	public GameObject dottedLine;

	public GameObject scalpel;
	public GameObject ScalpelGp;
	public GameObject bloodLayer;

	public GameObject cutter;
	public GameObject cutterGp;
	public GameObject BoneLayer;
	public GameObject dottedLineCutter;

	public GameObject scissor;
	public GameObject scissorGp;
	public GameObject inSkinDottedLine;
	public GameObject inSkin;
	public GameObject inSkinReversePointer;
	public GameObject innerSkinLayerStatic;
	public GameObject inSkinReverseAni;
	public GameObject BrainPointer;
	public GameObject stethoWireRight;
	public GameObject ecgMachine;
	public GameObject ecgCurrent;
	public GameObject EcgPointer;

	public GameObject tweezer;
	public GameObject tweezerGP;
	public GameObject tweezerWBP;
	public GameObject needle;
	public GameObject needleGP;
	public GameObject stichesCollection;
	public GameObject[] stiches;
	public GameObject boneBtn;
	public GameObject BoneStaticGP;

	public GameObject sceneEndParticles;


	/// <summary>
	/// Detol's starting position, saved on press so DetoleReleased can tween it back.
	/// </summary>
	private Vector3 detpos;

	public bool pickerFlag;
	public bool stethoFlag;
	public bool innerSkinFlag;
	public bool outSkinFlag;
	public bool boneButtonFlag;

	// Use this for initialization
	void Start () {
		FirebaseAnalytics.LogEvent ("BrainOperationScene"); 
		// Resets the stitch counter that operationCollisions increments once per stitch and
		// compares against 8.
		GameManager.Instance.stichesCount = 0;
		AdsCalling.Instance.ShowInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButton(0) && DragSprite != null)
		{
			
			// Converts the mouse screen position to a point local to the canvas rect, using the
			// canvas camera, then to world space so the dragged object sits under the pointer.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
			DragSprite.transform.position = myCanvas.transform.TransformPoint(pos);
			
		}
		
	}
	
	public void DetolePressed()
	{
		    DragSprite = Detol ;
			detpos = Detol.transform.position;
			// ScaleTo is turned off while dragging and Detol tweens to zero rotation and unit
			// scale over 0.2 s; DetoleReleased restores the 55 degree tilt and re-enables it.
			Detol.GetComponent<ScaleTo> ().enabled = false;
			iTween.RotateTo (Detol, new Vector3 (0, 0, 0), .2f);
			iTween.ScaleTo (Detol, new Vector3 (1, 1, 1), .2f);
	}
	public void DetoleReleased()
	{
		
		// DragSprite is null here once CancerDetole has finished the fade, so a completed
		// application is not moved back to detpos.
		if (DragSprite != null) {
			iTween.RotateTo (Detol, new Vector3 (0, 0, 55), .2f);
			Detol.GetComponent<ScaleTo> ().enabled = true;
			iTween.MoveTo (Detol, detpos, .2f);
		}
	}

	public void pickerPressed()
	{
		if(pickerFlag)
		{
			Debug.Log("button is pressing");
			// Clearing the flag makes later presses do nothing. The picker's animation is frozen,
			// the cotton's starts, and the picker is handed to the drag loop; touching the cotton
			// calls EnablePickerWithCotton.
			pickerFlag=false;
			picker.GetComponent<Animator>().enabled=false;
			cotton.GetComponent<Animator>().enabled=true;
			DragSprite= picker;
		}
	}
	
	public void MarkerPressed()
	{
		Debug.Log ("button is pressing");
		markerGP.SetActive (true);
		dottedLine.SetActive(true);
		Marker.SetActive(false);
		detolOnHead.SetActive (false);
	}
	public void ScalpelPressed()
	{
		Debug.Log ("button is pressing");
		ScalpelGp.SetActive (true);
		bloodLayer.SetActive (true);
		scalpel.SetActive (false);
		detolOnHead.SetActive(false);
		// The skin layer animation starts with the scalpel step; DisableScalpel then reveals the
		// cutter.
		SkinLayer.GetComponent<Animator> ().enabled = true;

	}
	public void cutterPressed()
	{
		Debug.Log ("button is pressing");
		cutterGp.SetActive (true);
		cutter.SetActive (false);
		outerSkinLayerStatic.SetActive (true);
		// Swaps the animated skin layer for the static outer layer, which boneApplied hides again
		// later.
		SkinLayer.SetActive (false);
		

	}
	public void scissorPressed()
	{
		Debug.Log ("button is pressing");
		scissorGp.SetActive (true);
		scissor.SetActive (false);
		inSkin.GetComponent<Animator> ().enabled = true;
		inSkinDottedLine.SetActive (true);
		// Hides the bone layer and static inner skin in favour of the animated inner skin;
		// InnerSkinApplied later restores the static layer.
		BoneLayer.SetActive (false);
		innerSkinLayerStatic.SetActive (false);
		inSkin.SetActive (true);
	}
	public void RightStethoButton()
	{
		// stethoFlag is set by DisableScissor. The pointer shown here is the target whose contact
		// ends the drag through RightStethoCollided.
		if(stethoFlag)
		{
			Debug.Log("button is pressing");
			stethoFlag=false;
			stethoWireRight.GetComponent<Animator>().enabled=false;
			EcgPointer.SetActive(true);
			DragSprite= stethoWireRight;
		}
	}

	public void TweezerPressed()
	{
		Debug.Log ("button is pressing");
		tweezerGP.SetActive (true);
		tweezer.SetActive (false);
		DragSprite = tweezerGP;
	}
	public void inSkinPressed()
	{
		// innerSkinFlag is set by DisableTweezer; the reverse animation shown here is followed by
		// InnerSkinApplied.
		if(innerSkinFlag)
		{
			Debug.Log ("button is pressing");
			innerSkinFlag = false;
			inSkin.SetActive (false);
			inSkinReverseAni.SetActive (true);
	}
	}
	public void BonePressed()
	{
		// boneButtonFlag is set by InnerSkinApplied; dropping the bone on inSkinStatic calls
		// boneApplied.
		if(boneButtonFlag)
		{
			boneButtonFlag = false;
			boneBtn.GetComponent<Animator> ().enabled = false;
			DragSprite = boneBtn;
		}
	}
	public void outSkinPressed()
	{
		// outSkinFlag is set by boneApplied and also cleared by NeedleActive; this plays the outer
		// skin's reverse animation and hides its first child.
		if(outSkinFlag)
		{
			Debug.Log("outSkinFlag is pressing");
			outSkinFlag= false;
			SkinLayerReverseAni.GetComponent<Animator>().enabled=true;
			SkinLayerReverseAni.transform.GetChild(0).gameObject.SetActive(false);
		}
	}
	public void NeedlePressed()
	{
		Debug.Log ("button is pressing");
		needleGP.SetActive (true);
		needle.SetActive (false);
		// Shows the stitch points; each one counts when the dragged needle touches it.
		stichesCollection.SetActive (true);
		DragSprite = needleGP;
	}

	public void EnablePickerWithCotton()
	{
		cotton.SetActive(false);
		picker.SetActive(false);
		pickerWCotton.SetActive (true);
		// The cotton-loaded picker replaces picker and cotton and becomes the dragged object until
		// it touches the bottle.
		DragSprite = pickerWCotton;
	}
	public void EnablePickerAnimation()
	{
		pickerWCotton.SetActive(false);
		pickerWCottonAnimation.SetActive (true);
		// Clearing the drag lets the cotton animation play in place instead of following the
		// pointer.
		DragSprite = null;
	}
	public void DisablePickerAndBottle()
	{
		pickerWCottonAnimation.SetActive (false);
		Bottle.SetActive (false);
		// Ends the antiseptic stage: the marker appears, and pressing it starts the incision
		// steps.
		Marker.SetActive (true);
	}

	public void DisableMarker()
	{
		markerGP.SetActive (false);
		// Each Disable method ends one tool's step and shows the next: marker, scalpel, cutter,
		// scissor, then stethoscope.
		scalpel.SetActive (true);
	}
	public void DisableScalpel()
	{
		ScalpelGp.SetActive (false);
		cutter.SetActive (true);
		dottedLine.SetActive (false);
		bloodLayer.SetActive (false);
		dottedLineCutter.SetActive (true);
	}
	public void DisableCutter()
	{
		scissor.SetActive (true);
		cutterGp.SetActive (false);
		dottedLineCutter.SetActive (false);
		BoneLayer.GetComponent<Animator> ().enabled = true;
		// The bone layer's animation and sound begin as the cutter step ends.
		BoneLayer.GetComponent<AudioSource> ().Play ();
	}
	public void DisableScissor()
	{
		scissorGp.SetActive (false);
		inSkinDottedLine.SetActive (false);
		stethoWireRight.SetActive (true);
		// Arms RightStethoButton for one press.
		stethoFlag = true;
	}
	public void RightStethoCollided()
	{
		Debug.Log ("colliding");
		DragSprite = null;
		EcgPointer.SetActive (false);
	}

	public void DisableECG()
	{
		// Reached at the end of the ECG coroutine in operationCollisions; hands over to the
		// tweezer.
		stethoWireRight.SetActive (false);
		tweezer.SetActive (true);
	}
	public void DisableTweezer()
	{
		tweezerGP.SetActive (false);
		inSkinReversePointer.SetActive (true);
		// Arms inSkinPressed for one press.
		innerSkinFlag = true;
	}
	public void boneApplied()
	{
		boneBtn.SetActive (false);
		BoneStaticGP.SetActive (true);
		outerSkinLayerStatic.SetActive (false);
		SkinLayerReverseAni.SetActive (true);

		// Arms outSkinPressed for one press.
		outSkinFlag = true;
	}
	public void needleAniPlaying()
	{
		// Between stitches the needle animation stops, the needle returns to the drag loop, and
		// the collider that the stitch handler turned off is turned back on.
		needleGP.GetComponent<Animator> ().enabled = false;
		DragSprite = needleGP;
		needleGP.GetComponent<BoxCollider2D> ().enabled = true;
	}
	
	public void InnerSkinApplied()
	{
		inSkinReverseAni.SetActive (false);
		innerSkinLayerStatic.SetActive (true);
		boneBtn.SetActive (true);
		boneButtonFlag = true;
	}
	public void NeedleActive()
	{
		needle.SetActive (true);
		// Clearing outSkinFlag keeps the outer skin animation from replaying once the needle is
		// out.
		outSkinFlag = false;
	}
	public void changeScene(){
		// Application.LoadLevel loads by name, so the scene must be in the build settings.
		Application.LoadLevel ("BandageScene");
	}
	public void onBackClick(){
		Application.LoadLevel ("HairCuttingScene");
	}
}
