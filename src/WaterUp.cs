/*
 * On Awake, activates both water particle objects and schedules this object's destruction after
 * lifeTime seconds, which defaults to 3.
 */
using UnityEngine;

public class WaterUp : MonoBehaviour {
	public ParticleSystem water;
	public ParticleSystem waterPlane;
	public float lifeTime = 3;
	
	void Awake () {
		EmitWater();
		Destroy(gameObject,lifeTime);
	}
	
	public void EmitWater () {
		water.gameObject.SetActive(true);
		waterPlane.gameObject.SetActive(true);
	}
}
