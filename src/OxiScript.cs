/*
 * Click handler that starts a timed step: a press shows OffButton, hides this object and turns on
 * OxiScreen's child 2. Three seconds later, AfterMask mutes that child, slides OxiMask and
 * OxiScreen off, and brings in the next step depending on GameManager flags.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
 
public class OxiScript : MonoBehaviour
{
    public GameObject OxiScreen;
    public GameObject OxiMask;
    public GameObject OffButton;
    public GameObject BrainElectrode;
    public GameObject KidneyElectrode;
    public GameObject Next;
    public GameObject Baloons;
    private Vector3 screenPoint;
    private Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        OffButton.SetActive(true);
        gameObject.SetActive(false);
        GetComponent<AudioSource>().enabled = true;
        OnMask();
       
    }
    public void OnMask()
    {
        // Child 2 of OxiScreen carries the AudioSource that AfterMask disables later.
        OxiScreen.transform.GetChild(2).gameObject.SetActive(true);
        Invoke("AfterMask", 3);
    }
    
    public void AfterMask()
    {
       
        OxiScreen.transform.GetChild(2).GetComponent<AudioSource>().enabled = false;
        iTween.MoveTo(OxiMask, iTween.Hash("x", -8, "time", 2, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(OxiScreen, iTween.Hash("x", -8, "time", 1, "easetype", iTween.EaseType.linear));
        // isBrain is tested first, so it wins if isKidney is also set; with neither flag set, the
        // step ends by showing Baloons and sliding Next in.
        if (GameManager.Instance.isBrain)
            iTween.MoveTo(BrainElectrode, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        else if (GameManager.Instance.isKidney)
            iTween.MoveTo(KidneyElectrode, iTween.Hash("x", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        else
        {
            Baloons.SetActive(true);
            iTween.MoveTo(Next, iTween.Hash("x", 2.33f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }

}
