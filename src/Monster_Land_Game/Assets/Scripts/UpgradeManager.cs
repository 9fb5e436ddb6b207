/*
 * Shows one hero's stats on the upgrade screen. GetInforHero reads the hero's CSV row, adds the
 * per-level gains for its saved level and passes the index to TouchHeroesUpgrade. Next and Prev
 * wrap through the 11 heroes, and Escape loads the level map.
 */
using UnityEngine;

public class UpgradeManager : MonoBehaviour {

	public tk2dTextMesh txtName, txtLevel, txtAttack, txtSpeed, txtRange;
	public TouchHeroesUpgrade hero;
	int current;
	string[] arrNameHeroes = {"Primal Beast", "Yurnero", "Panda", "Droid", "Earthshaker", "Windrunner", "Medusa", "Lina", "NVM", "Tiny", "Enchantress"};
	string[] arrIDHeroes = {"40041", "40011", "40081", "40021", "40031", "40071", "40061", "40051", "40091", "40111", "40121"};

	void Start () {
		GetInforHero(0);
	}

	public void GetInforHero(int index) {
		current = index;
		Tower tower = new Tower();
		CSVReader.getHero(arrIDHeroes[index], tower);
		int level = SaveLocalGame.arrTowerLevel[index];
		// Gains count from level 2: at level 3, with atkPower 50 and AtkPerLevel 10, attack shows
		// 50 + 2 × 10 = 70; levels 0 and 1 both show the base.
		int up = Mathf.Max(level - 1, 0);
		txtName.text = arrNameHeroes[index];
		txtLevel.text = level == 0 ? "Not owned" : "Level " + level;
		txtAttack.text = Mathf.RoundToInt(tower.atkPower + up * tower.AtkPerLevel) + string.Empty;
		txtSpeed.text = tower.atkSpeed + string.Empty;
		txtRange.text = Mathf.RoundToInt(tower.atkRange + up * tower.RangePerLevel) + string.Empty;
		hero.index = index;
	}

	public void NextHero() {
		GetInforHero((current + 1) % arrIDHeroes.Length);
	}
	public void PrevHero() {
		// From 0 this gives (0 + 11 - 1) % 11 = 10, never -1.
		GetInforHero((current + arrIDHeroes.Length - 1) % arrIDHeroes.Length);
	}
	public void BuyMax() {
		ShopController.BuyMax(current);
	}
	public void BuyHero() {
		if(SaveLocalGame.arrTowerLevel[current] == 0) {
			switch(current) {
			case 5:
				ShopController.BuyWind();
				break;
			case 7:
				ShopController.BuyLina();
				break;
			case 10:
				ShopController.BuyEnc();
				break;
			}
		}
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("SelectLevel");
		}
	}
}
