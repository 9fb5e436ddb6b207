/*
 * Plays a random animation on a clicked hero. A click plays a button sound, picks one animation
 * name from the arrNameAnim row chosen by index, resets the skeleton to its setup pose and loops
 * that animation on track 0.
 */
using UnityEngine;
using Spine;
public class TouchHeroesUpgrade : MonoBehaviour {

	/// <summary>
	/// Selects the row of arrNameAnim, so it must be between 0 and 10 to match the 11 rows.
	/// </summary>
	public int index;
	private SkeletonAnimation anim;
	/// <summary>
	/// Animation names for each hero; each must match an animation name in that hero's Spine
	/// skeleton data.
	/// </summary>
	string[][] arrNameAnim = new string[][]{
		new string[] {
			"Dung im", "lose","Attack1","smile"
		}, // Primal Beast
		new string[]{"dung im","attack1","attack 2"}, // Z-bloom
		new string[]{"dung im","attack 1","attack 2"},  // Panda
		new string[]{"dung im","attack","win"},    //Droid
		new string[]{"dung im","lose","attack 2","attack 1","win"},   // Ears
		new string[]{"dung im","attack","lose","attack2","win"},		//  Wind walker
		new string[]{"dung im","attack","lose","until","win"},		// Goreback 
		new string[]{"dung im","attack","lose","ulti","win"},			// slardar
		new string[]{"dung im","attack","lose","ulti","win"},			// NVM
		new string[]{"tini_dung im","tini_attack","tini_ulti_1","tini_win"},			// tini
		new string[]{"enchantress_dung im","enchantress_attack","enchantress_ulti","enchantress_win"}			// enchantress
	};
	// Use this for initialization
	void Start () {
		anim = GetComponent<SkeletonAnimation>();
	}
	public void ChangeSkin(){
		AudioController.Play("ButtonTouchOn");
		// The upper bound is exclusive for ints, so any entry of the row can be chosen; for a
		// four-name row that is 0 to 3.
		int indexAnim = Random.Range(0,arrNameAnim[index].Length);
		for(int i = 0; i<arrNameAnim[index].Length; i++){
			GetComponent<SkeletonAnimation>().skeleton.SetToSetupPose();
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, arrNameAnim[index][indexAnim], true);
		
		}
	}
	/// <summary>
	/// Unity calls this on a click only if the object has a collider.
	/// </summary>
	void OnMouseDown () {
		ChangeSkin();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
