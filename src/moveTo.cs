/*
 * Starts an iTween movement on its object from inspector flags. Start runs once and picks the
 * first set mode among MoveByFlag, MoveByFlagInLoop, MoveToFlagInLoop and MoveToFlag. OnEnable
 * runs on every activation and can place the object at a custom local position and slide it off
 * screen. Other scripts turn the component off, set MoveOutOfScreen and turn it back on to replay
 * the OnEnable slide.
 */
using UnityEngine;

public class moveTo : MonoBehaviour 
{
	public float CustomXPos;
	public float CustomYPos;
    public float xPos ;
    public float yPos ;
    public float time ;
    /// <summary>
    /// Applied in OnEnable as local position (CustomXPos, CustomYPos, 1), before any off-screen
    /// slide.
    /// </summary>
    public bool setCustomStartingPosition;
    /// <summary>
    /// freezYpos is checked before freezXpos, so with both set only y is held.
    /// </summary>
    public bool freezYpos ;
    public bool freezXpos ;
    public bool MoveToFlag;
    public bool MoveByFlag;
    public bool MoveOutOfScreen;
	public bool MoveOutOfScreenRight;
    public bool MoveByFlagInLoop;
    public bool MoveToFlagInLoop;

	// Use this for initialization
	void Start () 
	{
		
		 // The modes are exclusive in this else-if order; with none set, Start does nothing.
		 if(MoveByFlag)
         {
	           if(freezYpos)
	           {
	                // MoveBy treats x and y as offsets, so an offset of 0 holds the axis fixed.
	                iTween.MoveBy(gameObject, iTween.Hash("x",xPos,"y",0f, "time", time, "easeType", iTween.EaseType.linear));
	            }
	            else if(freezXpos)
	            {
	                iTween.MoveBy(gameObject, iTween.Hash("x",0f,"y",yPos, "time", time, "easeType", iTween.EaseType.linear));
	            }
	            else
	            {
	                iTween.MoveBy(gameObject, iTween.Hash("x",xPos,"y",yPos, "time", time, "easeType", iTween.EaseType.linear));
	            }
         }
         else if(MoveByFlagInLoop)
         {
	           if(freezYpos)
	           {
	                // pingPong runs the move out and back without end.
	                iTween.MoveBy(gameObject, iTween.Hash("x",xPos,"y",0f, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
	            }
	            else if(freezXpos)
	            {
	                iTween.MoveBy(gameObject, iTween.Hash("x",0f,"y",yPos, "time", time, "easeType", iTween.EaseType.linear , "loopType", iTween.LoopType.pingPong));
	            }
	            else
	            {
	                iTween.MoveBy(gameObject, iTween.Hash("x",xPos,"y",yPos, "time", time, "easeType", iTween.EaseType.linear , "loopType", iTween.LoopType.pingPong));
	            }
         }
         else if(MoveToFlagInLoop)
         {
	           if(freezYpos)
	           {
	                // MoveTo takes absolute coordinates, so the frozen axis is pinned to the
	                // object's position at Start.
	                iTween.MoveTo(gameObject, iTween.Hash("x",xPos,"y",gameObject.transform.position.y, "time", time, "easeType", iTween.EaseType.linear , "loopType", iTween.LoopType.pingPong));
	            }
	            else if(freezXpos)
	            {
	                iTween.MoveTo(gameObject, iTween.Hash("x",gameObject.transform.position.x,"y",yPos, "time", time, "easeType", iTween.EaseType.linear , "loopType", iTween.LoopType.pingPong));
	            }
	            else
	            {
	                iTween.MoveTo(gameObject, iTween.Hash("x",xPos,"y",yPos, "time", time, "easeType", iTween.EaseType.linear , "loopType", iTween.LoopType.pingPong));
	            }
         }
         else if(MoveToFlag)
         {
            if(freezYpos)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x",xPos,"y",gameObject.transform.position.y, "time", time, "easeType", iTween.EaseType.linear));
            }
            else if(freezXpos)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x",gameObject.transform.position.x,"y",yPos, "time", time, "easeType", iTween.EaseType.linear));
            }
            else
            {
                iTween.MoveTo(gameObject, iTween.Hash("x",xPos,"y",yPos, "time", time, "easeType", iTween.EaseType.linear));
            }
         }
	}

        void OnEnable()
        {
            // On first activation this runs before Start, so a custom position is in place before
            // Start's tweens read transform.position.
            if (setCustomStartingPosition)
            {
				gameObject.transform.localPosition = new Vector3 (CustomXPos,CustomYPos,1);
            }
            
            if(MoveOutOfScreen)
            {
                // Slides left to world x -10 over 1 s, keeping y.
                iTween.MoveTo(gameObject, iTween.Hash("x",-10f,"y",gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
            }
			// This is not else-if, so with both flags set both tweens are started.
			if(MoveOutOfScreenRight)
			{
				iTween.MoveTo(gameObject, iTween.Hash("x",5f,"y",gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
			}

        }

}
