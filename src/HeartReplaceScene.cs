/*
 * Drives a heart-replacement surgery step as a fixed sequence of tool stages. Toolbar button
 * handlers show the matching target pointer. The CollidedWithPointer callbacks react once a tool
 * has reached its pointer; they are public and take no arguments, so a drag component can reach
 * them by name with SendMessage. The clamps go green, then purple, then brown. The last clamp, the
 * scissor's tray sequence and the new heart's placement each advance
 * GameManager.Instance.ToolCounter through callShowNextTool, which swaps the visible entry of
 * gpTools. The three joint callbacks share JointCounter and reveal the balloons and next button
 * once all three have landed.
 */
using UnityEngine;
using Firebase.Analytics;

public class HeartReplaceScene : MonoBehaviour 
{
    public GameObject greenClamp;
    public GameObject purpleClamp;
    public GameObject brownClamp;
    
    public GameObject greenCPointer;
    public GameObject purpleCPointer;
    public GameObject brownCPointer;
    
    public GameObject Scissor;
    public GameObject VeinPointers;
    public GameObject Heart;
    public GameObject heartInTray;
    public GameObject tray;
    
    public GameObject greenVPointer;
    public GameObject brownVPointer;
    public GameObject purpleVPointer;
    
    public GameObject newHeart;
    public GameObject IceBox;
    
    public GameObject kidneyPointer;//new heart collision point
    public GameObject leftJoint, rightJoint, middleJoint;
    public GameObject nextButton;
    public GameObject Balloons;
    public GameObject[] gpTools;
    public tk2dCamera MyCamera;

    /// <summary>
    /// Counts joint placements across the three joint callbacks; reaching 3, in any order, shows
    /// the balloons and next button.
    /// </summary>
    private int JointCounter = 0;

    void Start()
    {

        FirebaseAnalytics.LogEvent("KidneyReplaceScene");//business profile info
        AdsCalling.Instance.ShowInterstitial();
        Heart.GetComponent<Animator>().Play("HeartBeatingAni");
    }


    public void GreenClampBtnPressed()
    {
        greenCPointer.SetActive(true);

    }
    public void PurpleClampBtnPressed()
    {
        purpleCPointer.SetActive(true);

    }
    public void BrownClampBtnPressed()
    {
        brownCPointer.SetActive(true);
        
    }
    public void ScissorBtnPressed()
    {
        VeinPointers.SetActive(true);
        // Enabling ImageChanging starts its 0.5 s flicker between the scissor and its after image;
        // ScissorDMC turns it off again if the scissor is released while its isCollided is false.
        Scissor.GetComponent<ImageChanging>().enabled = true;

        //Sound
        gpTools[1].GetComponent<AudioSource>().Play();
    }
    public void GreenWireBtnPressed()
    {
        greenVPointer.SetActive(true);
    }
    public void BrownWireBtnPressed()
    {
        brownVPointer.SetActive(true);
        
    }
    public void PurpleWireBtnPressed()
    {
        purpleVPointer.SetActive(true);
       
    }
    public void NewHeartBtnPressed()
    {
        kidneyPointer.SetActive(true);
    }

    /// <summary>
    /// The joint buttons reuse the vein pointers, just as the wire buttons do: left shows the green
    /// one, middle the brown one, right the purple one.
    /// </summary>
    public void leftJointBtnPressed()
    {
        greenVPointer.SetActive(true);

    }

    public void middleJointBtnPressed()
    {
        brownVPointer.SetActive(true);

    }

    public void rightJointBtnPressed()
    {
        purpleVPointer.SetActive(true);

    }
    /// <summary>
    /// Hides this clamp and shows the next in the green, purple, brown chain, so only one clamp is
    /// offered at a time.
    /// </summary>
    public void greenClampCollidedWithPointer()
    {

        greenClamp.SetActive(false);
        purpleClamp.SetActive(true);

        // Stops the pointer's pulsing ScaleBy tween and fixes it at scale 1, then hides its mesh
        // and shows its first child in its place.
        iTween.Pause(greenCPointer, "ScaleBy");
        greenCPointer.transform.localScale = new Vector3 (1,1);
        greenCPointer.GetComponent<MeshRenderer>().enabled = false;
		greenCPointer.transform.GetChild (0).gameObject.SetActive (true);

    }
    public void purpleClampCollidedWithPointer()
    {		
		
        purpleClamp.SetActive(false);
        brownClamp.SetActive(true);

        iTween.Pause(purpleCPointer, "ScaleBy");
		purpleCPointer.transform.localScale = new Vector3 (1,1);		
		purpleCPointer.GetComponent<MeshRenderer>().enabled = false;
		purpleCPointer.transform.GetChild (0).gameObject.SetActive (true);
    }
    public void brownClampCollidedWithPointer()
    {
        brownClamp.SetActive(false);
        

        // Same pointer reset as the other clamps; being last in the chain, it advances the tool
        // stage instead of showing another clamp.
        iTween.Pause(brownCPointer, "ScaleBy");
		brownCPointer.transform.localScale = new Vector3 (1,1);
		brownCPointer.GetComponent<MeshRenderer>().enabled = false;
		brownCPointer.transform.GetChild (0).gameObject.SetActive (true);
        callShowNextTool();
    }

    public void NewHeartCollidedWithPointer()
    {
        // gpTools[2] holds the new heart's sound, matching the stage that callShowNextTool opens
        // when ToolCounter reaches 2.
        gpTools[2].GetComponent<AudioSource>().Play();

        kidneyPointer.SetActive(false);
       

        IceBox.SetActive(true);
        // moveTo acts only in OnEnable, so turning it off, setting MoveOutOfScreen and turning it
        // on again replays its OnEnable and slides the ice box to x -10.
        IceBox.GetComponent<moveTo>().enabled = false;
		// Freezes the new heart in place: no pulsing, no collider for further hits, scale 1 at a
		// fixed local spot.
		newHeart.GetComponent<ScaleUpDown>().enabled = false;
		newHeart.GetComponent<BoxCollider>().enabled = false;
		newHeart.transform.localScale = new Vector3 (1,1);
		newHeart.transform.localPosition = new Vector3 (1.05f,0.8f,1);
        IceBox.GetComponent<moveTo>().MoveOutOfScreen = true;
        IceBox.GetComponent<moveTo>().enabled = true;
        // The 1 s delay matches the ice box's 1 s slide, so the next tool appears after it has
        // left.
        Invoke("callShowNextTool", 1f);
    }

    public void LeftJointCollidedWithPointer()
    {
        //Sound
        gpTools[3].GetComponent<AudioSource>().Play();

        // Disabling the collider and snapping to a set local position fixes the joint; gpTools[3]
        // carries the sound shared by all three joints.
        leftJoint.GetComponent<BoxCollider>().enabled = false;
        leftJoint.transform.localPosition = new Vector3(-0.16f, 1.14f, 1);
        greenVPointer.SetActive(false);
        JointCounter++;
        // Compared with ==, so the celebration fires once, on the third joint placed.
        if (JointCounter == 3)
        {
            Balloons.SetActive(true);
            nextButton.SetActive(true);
        }
    }

    public void MiddleJointCollidedWithPointer()
    {
        //Sound
        gpTools[3].GetComponent<AudioSource>().Play();
        middleJoint.GetComponent<BoxCollider>().enabled = false;
        middleJoint.transform.localPosition = new Vector3(-0.23f, 0.888f, 1);
		middleJoint.transform.localScale = new Vector3 (0.7f,0.7f,1);
        brownVPointer.SetActive(false);
        JointCounter++;
        if (JointCounter == 3)
        {
            Balloons.SetActive(true);
            nextButton.SetActive(true);
        }
    }

    public void RightJointCollidedWithPointer()
    {
        //Sound
        gpTools[3].GetComponent<AudioSource>().Play();

        rightJoint.GetComponent<BoxCollider>().enabled = false;
        rightJoint.transform.localPosition = new Vector3(-0.049f, -0.490f, 1);
        purpleVPointer.SetActive(false);
        JointCounter++;
        if (JointCounter == 3)
        {
            Balloons.SetActive(true);
            nextButton.SetActive(true);
        }
    }

    /// <summary>
    /// Advances the shared stage counter and swaps tools. Example: ToolCounter 1 becomes 2, which
    /// activates newHeart, shows gpTools[2] and hides gpTools[1]. gpTools must have an entry at the
    /// new counter value.
    /// </summary>
    public void callShowNextTool()
    {

       
        Debug.Log("show tool number = " + GameManager.Instance.ToolCounter);
        GameManager.Instance.ToolCounter++;
        
        if (GameManager.Instance.ToolCounter == 2)
        {
            newHeart.SetActive(true);
        }

        gpTools[GameManager.Instance.ToolCounter].SetActive(true);
        gpTools[GameManager.Instance.ToolCounter - 1].SetActive(false);
        
        
    }

    public void NextScene()
    {
        // Resets the counter because it lives on the GameManager singleton rather than in this
        // scene, so the next visit starts at tool 0.
        GameManager.Instance.ToolCounter = 0;
        // Keeps the highest stage reached: saved 3 with selected 2 stays 3, while saved 2 with
        // selected 4 becomes 4.
        GameManager.Instance.SaveplayerPrefs = Mathf.Max (GameManager.Instance.SaveplayerPrefs, GameManager.Instance.StageSelected);
        Application.LoadLevel("RibsJoiningScene");
    }

    public void PreviousScene()
    {
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel ("Cleaning");
    }
}
