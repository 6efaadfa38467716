/*
 * Tracks foam patches through the head-shaving stages, using GameManager.Instance.FoamCollided as
 * a shared counter. The cream raises it for each appplyFoam patch hit, the razor lowers it on
 * shaveFoam patches, and the tissue lowers it again on appplyFoam patches. Each hit disables the
 * patch's collider, so a patch counts once per stage. Crossing a threshold starts a delayed call
 * into HeadShaving.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FoamCollider : MonoBehaviour {
	public HeadShaving HeadShaving_Objects;
	
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.transform.name == "creamGP" && this.transform.tag == "appplyFoam") {
			if(!HeadShaving_Objects.creamGP.GetComponent<AudioSource>().isPlaying){
				HeadShaving_Objects.creamGP.GetComponent<AudioSource>().Play();
			}
			GameManager.Instance.FoamCollided ++;
			this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			this.gameObject.GetComponent<Image>().enabled = true;
			this.gameObject.GetComponent<Animator>().enabled = true;
			// At 67 cream hits, the razor stage opens two seconds later; HeadShaving.Start resets
			// the counter to 0.
			if(GameManager.Instance.FoamCollided >= 67){
				Debug.Log ("foams Finished");
				StartCoroutine (callEnableRazor ());
			}
		}
		else if (other.transform.name == "RazorGP" && this.transform.tag == "shaveFoam") {
				if(!HeadShaving_Objects.RazorGP.GetComponent<AudioSource>().isPlaying){
				HeadShaving_Objects.RazorGP.GetComponent<AudioSource>().Play();
			}
			GameManager.Instance.FoamCollided --;
			this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
				this.gameObject.GetComponent<Animator>().enabled = true;
			// Once fewer than 4 remain, the tissue stage opens two seconds later.
			if(GameManager.Instance.FoamCollided <4){
				StartCoroutine (callEnableTissue ());
			}
			
		}
		else if (other.transform.name == "tissueGP" && this.transform.tag == "appplyFoam") {
				this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			this.gameObject.GetComponent<Animator>().Play("FadeOut");
			GameManager.Instance.FoamCollided --;
			if(GameManager.Instance.FoamCollided <=0){
				Debug.Log ("foams Finished");
				StartCoroutine (callEnableNextButton ());
			}
		}
	
		
	}



 IEnumerator callEnableRazor ()
	{
		yield return new WaitForSeconds (2f);

 		HeadShaving_Objects.EnableRazor ();
		
	}


	IEnumerator callEnableTissue ()
	{
		yield return new WaitForSeconds (2f);
		
		HeadShaving_Objects.EnableTissue ();
		
	}

	IEnumerator callEnableNextButton ()
	{
		yield return new WaitForSeconds (2f);
		
		HeadShaving_Objects.EnableNextButton ();
		
	}
}
