/*
 * Keeps one level button in step with the static state in SelectMapController and SaveLocalGame,
 * re-checked every frame. In the current mode, a level up to the unlock level gets the open sprite
 * and an enabled collider; a later level gets the locked sprite, a disabled collider and its saved
 * stars reset to 0. Star children are shown up to the level's count, and the level equal to the
 * unlock level gets the effectSelectMap marker placed 40 units below it. Boss buttons keep their
 * sprite but still follow the lock state.
 */
using UnityEngine;

public class Stage : MonoBehaviour {
	public int level;
	public bool isBoss;
	public GameObject Stars;

	// Use this for initialization
	void Start () {
		CheckMap();
	}
	
	// Update is called once per frame
	void Update () {
		CheckMap();
	}
	void CheckMap(){
		if(!SelectMapController.isHard){
			if(level <= SelectMapController.levelUnlock){
				if(!isBoss && !SelectMapController.isHard){
					gameObject.GetComponent<tk2dSprite>().SetSprite("UI_Button_putongguanka");
				}
				gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			else{
				SaveLocalGame.arrStarEasy[level - 1] = 0;
				if(!isBoss && !SelectMapController.isHard){
					gameObject.GetComponent<tk2dSprite>().SetSprite("UI_Button_putongguankahuitai");
				}
				gameObject.GetComponent<BoxCollider>().enabled = false;
			}
		}
		else{
			if(level <= SelectMapController.levelUnlockHard){
				if(!isBoss){
					gameObject.GetComponent<tk2dSprite>().SetSprite("UI_Button_jingyingguanka");
				}
				gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			else{
				SelectMapController.arrStarHard[level - 1] = 0;
				if(!isBoss){
					gameObject.GetComponent<tk2dSprite>().SetSprite("UI_Button_jingyingguankahuitai");
				}
				gameObject.GetComponent<BoxCollider>().enabled = false;
			}
		}
		// level is 1-based, so entry level - 1 holds its stars; for example, 2 stars with three
		// star children shows the first two.
		for (int i = 0; i < Stars.transform.childCount; i++) {
			if(SelectMapController.isHard){
				if(i < SelectMapController.arrStarHard[level - 1]){
					Stars.transform.GetChild(i).gameObject.SetActive(true);
				}
				else{
					Stars.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
			else{
				if(i < SaveLocalGame.arrStarEasy[level - 1]){
					Stars.transform.GetChild(i).gameObject.SetActive(true);
				}
				else{
					Stars.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		
		if(SelectMapController.isHard){
			if(level == SelectMapController.levelUnlockHard){
				GameObject.Find("effectSelectMap").transform.position = new Vector3(transform.position.x,transform.position.y - 40,transform.position.z);
			}
		}
		else{
			if(level == SelectMapController.levelUnlock){
				GameObject.Find("effectSelectMap").transform.position = new Vector3(transform.position.x,transform.position.y - 40,transform.position.z);
			}
		}
	}
}
