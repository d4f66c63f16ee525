/*
 * Gives the prize box its visual behaviour. Each time it is enabled, it resets to closed and
 * unscaled and picks a random mesh and a random gift object. OpenBox sets open and restarts the
 * scale tween. Update spins the box 1 degree per frame while closed and 12 degrees while open.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrizeBox : MonoBehaviour {
	public TweenScale meshScale;
	public ParticleSystem prizeEffect;
	public List<Mesh> giftMeshs; 
	public GameObject meshGift; 
	
	public List<GameObject> giftObjMeshs;
	
	[HideInInspector]
	public bool open = false; 
	
	void Start () {
		
	}
	
	void OnEnable(){
		open = false;
		meshScale.enabled = false;
		meshScale.gameObject.transform.localScale = Vector3.one;
		// The mesh is only swapped when there is more than one choice. Random.Range with int
		// bounds excludes the upper bound, so the index runs from 0 to Count-1.
		if(meshGift != null && giftMeshs.Count > 1){
			meshGift.GetComponent<MeshFilter>().mesh = giftMeshs[Random.Range(0,giftMeshs.Count)];
		}
		
		// All gift objects are hidden first, so exactly one shows when the list is not empty.
		for(int i = 0; i < giftObjMeshs.Count; i++){
			giftObjMeshs[i].SetActive(false);
		}
		if(giftObjMeshs.Count > 0){
			giftObjMeshs[Random.Range(0,giftObjMeshs.Count)].SetActive(true);
		}
	}
	
	public void OpenBox(){
		open = true;
		meshScale.gameObject.SetActive(true);
		meshScale.Reset();
		meshScale.enabled = true;
	}
	
	/// <summary>
	/// Shows the prize effect and deactivates the box, which also stops its Update spin.
	/// </summary>
	void DestoryBox(){
		this.prizeEffect.gameObject.SetActive(true);
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(open){
			// The rotation is in degrees per frame, so the spin speed follows the frame rate.
			this.gameObject.transform.Rotate(Vector3.up,12.0f);
		}else{
			this.gameObject.transform.Rotate(Vector3.up,1.0f);
		}
	}
}
