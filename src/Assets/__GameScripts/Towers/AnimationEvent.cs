/*
 * Helpers for an effect object parented to its target. They deal half of this object's Skill
 * mDamage to a parent Enemy (by lowering mHp) or PropMap (through HurtDamage), destroy the object,
 * spawn a particle that lives 1.5 s, or play child animators. With isDestroyStart set, the object
 * removes itself 2.5 s after Start.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour {

	public GameObject _particleBullet;
	public Transform _posParticleBullet;
	public bool isDestroyStart;
	

	// Use this for initialization
	void Start () {
		if(isDestroyStart){
			Destroy(gameObject, 2.5f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Only deals damage; for example, mDamage 30 takes 15 from the parent. It needs a parent and a
	/// Skill on this object.
	/// </summary>
	public void DestroyThis(){
		if(transform.parent.gameObject.GetComponent<Enemy>() != null){
			transform.parent.gameObject.GetComponent<Enemy>().mHp -= gameObject.GetComponent<Skill>().mDamage/2f;
		}
		if(transform.parent.gameObject.GetComponent<PropMap>() != null){
			transform.parent.gameObject.GetComponent<PropMap>().HurtDamage(gameObject.GetComponent<Skill>().mDamage/2f);
		}
	}
	public void DestroyNow(){
		Destroy(gameObject);
	}
	public void DestroyAndDamage(){
		if(transform.parent.gameObject.GetComponent<Enemy>() != null){
			transform.parent.gameObject.GetComponent<Enemy>().mHp -= gameObject.GetComponent<Skill>().mDamage/2f;
		}
		if(transform.parent.gameObject.GetComponent<PropMap>() != null){
			transform.parent.gameObject.GetComponent<PropMap>().HurtDamage(gameObject.GetComponent<Skill>().mDamage/2f);
		}
		Destroy(gameObject);
	}
	public void ParticleBullet(){
		GameObject particle =(GameObject)Instantiate(_particleBullet, _posParticleBullet.position, gameObject.transform.rotation);
		Destroy(particle, 1.5f);
	}
	
	/// <summary>
	/// Every direct child must carry a tk2dSpriteAnimator.
	/// </summary>
	public void ActiveChild(){
		foreach (Transform child in transform) {
			child.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
		}
	}
}
