using UnityEngine;

/// <summary>
/// Swings the object to z 180 and back forever.
/// </summary>
public class RotationItween : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        iTween.RotateTo(gameObject, iTween.Hash("z", 180, "time", 1, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
