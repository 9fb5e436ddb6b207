/*
 * Runs a paid spin: 10000 gold sends a highlight around twelve slot positions, stepped by repeated
 * Invoke calls that slow near the end. A coroutine pays the reward one second after the highlight
 * stops. isDraw is true while stepping and isComplete stays false until payout; Update uses both
 * to move the highlight and grey out the play button.
 */
using UnityEngine;
using System.Collections;

public class SlotMachineController : MonoBehaviour {
	public Transform [] arrSlot;
	public GameObject slot_light;
	private bool isDraw;
	private int index;
	private int luckyNumber;
	private int number;
	public GameObject btnPlay;
	public GameObject Shop;
	private bool isComplete = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isDraw){
			slot_light.transform.position = Vector3.MoveTowards(slot_light.transform.position, arrSlot[index].position, 1000 * Time.deltaTime);
			btnPlay.GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
			btnPlay.GetComponent<BoxCollider>().enabled = false;
		}
		else if(isComplete){
			btnPlay.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
			btnPlay.GetComponent<BoxCollider>().enabled = true;
		}
	}
	void OnEnable(){
		// closing the machine stops the reward wait: it starts again when the machine is opened
		if(!isDraw && !isComplete){
			StartCoroutine(DrawComplete());
		}
	}
	void OnDisable(){
	}
	public void CloseSlotMachine(){
		gameObject.SetActive(false);
	}
	public void OnClickDraw(){
		if(SaveLocalGame._goldGame >= 10000){
			SaveLocalGame._goldGame -= 10000;
			isDraw = true;
			ResetLucky();
			Invoke("draw", 0);
		}
		else{
			Shop.SetActive(true);
		}
	}
	/// <summary>
	/// luckyNumber is 30 to 119, and the highlight stops on slot luckyNumber mod 12. A multiple of
	/// 3 would land on slot 0, 3, 6 or 9, all tower upgrades; with chance about 0.9 it is moved up
	/// 1 (one in three) or down 1, so those slots come up less often.
	/// </summary>
	void ResetLucky(){
		isComplete = false;
		slot_light.transform.position = arrSlot[0].position;
		luckyNumber = Random.Range(30, 120);
		float rangeCheck = Random.value;
		if(rangeCheck > 0.1f && luckyNumber % 3 == 0){
			int random = Random.Range(0, 3);
			if(random == 0){
				luckyNumber ++;
			}
			else{
				luckyNumber --;
			}
		}
		index = 11;
		number = 11;
	}
	/// <summary>
	/// Each call advances index, wrapping 11 to 0, until number reaches luckyNumber. Past three
	/// quarters the delay grows: with luckyNumber 100, number 80 waits 0.1 + 80/500 = 0.26 s.
	/// </summary>
	void draw(){
		if(number < luckyNumber){
			index ++;
			number ++;
			if(index == 12){
				index = 0;
			}
			if(number > 3 * luckyNumber / 4){
				Invoke("draw", 0.1f + number/500f);
			}
			else{
				Invoke("draw", 0.1f);
			}
		}
		else{
			isDraw = false;
			CancelInvoke("draw");
			StartCoroutine(DrawComplete());
		}
	}
	IEnumerator DrawComplete(){
		yield return new WaitForSeconds(1f);
		// Slot index 0 to 11 maps to reward cases 1 to 12; for example, luckyNumber 100 stops on
		// index 4 and pays case 5, which is 10 gems.
		CheckReward(index+1);
		isComplete = true;
	}
	void CheckReward(int _index){
		switch(_index){
			case 0:
			SaveLocalGame._goldGame += 20000;
			break;
			case 1:
				if(SaveLocalGame.arrTowerLevel[5] < 6){
					SaveLocalGame.arrTowerLevel[5] ++ ;
				}
			break;
			case 2:
				SaveLocalGame._gemGame ++;
			break;
			case 3:
				SaveLocalGame._goldGame += 2000;
			break;
			case 4:
				if(SaveLocalGame.arrTowerLevel[7] < 6){
					SaveLocalGame.arrTowerLevel[7] ++ ;
				}
			break;
			case 5:
				SaveLocalGame._gemGame += 10;
			break;
			case 6:
			 SaveLocalGame._goldGame += 10000;
			break;
			case 7:
			if(SaveLocalGame.arrTowerLevel[6] < 6){
					SaveLocalGame.arrTowerLevel[6] ++ ;
				}
			break;
			case 8:
			SaveLocalGame._gemGame += 5;
			break;
			case 9:
			SaveLocalGame._goldGame += 5000;
			break;
			case 10:
			if(SaveLocalGame.arrTowerLevel[4] < 6){
					SaveLocalGame.arrTowerLevel[4] ++ ;
				}
			break;
			case 11:
			SaveLocalGame._gemGame += 2;
			break;
			case 12:
			SaveLocalGame._goldGame += 20000;
			break;
			default: 
			break;
		}
	}
}
