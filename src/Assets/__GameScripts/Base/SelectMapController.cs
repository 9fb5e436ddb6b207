/*
 * Runs the level-select screen. It shows the easy or hard map, tracks which heroes are picked, and
 * fills a map info panel for a chosen story level or a random boss or endless map. From there it
 * starts the gameplay scene or the upgrade scene. Most of its state lives in static fields (mode
 * flags, unlock levels, selected heroes, hard-mode stars), so it outlives this object and is read
 * by Stage. Awake saves the game, restores the mode and hero slots, then awards missions from
 * saved progress before deciding whether the mission marker shows.
 */
using UnityEngine;
public class SelectMapController : MonoBehaviour {
	public GameObject _selectHeroes;
	public GameObject _Mission;
	public GameObject _inforMap;
	public tk2dSprite _switchBtn;
	public GameObject MapEasy;
	public GameObject MapHard;
	public GameObject SlotMachine;
	public GameObject GiftPopUp;
	public GameObject SHOP;
	public GameObject btnFirstPur;
	public GameObject firstPurchase;
	public GameObject activeMission;
	public tk2dTextMesh txtGold;
	public tk2dTextMesh txtGem;
	/// <summary>
	/// Static mode flags: SelectLevel clears isBoss and isEndless, OpenBoss and OpenEndless each
	/// set one of them, and SwitchMap toggles isHard.
	/// </summary>
	public static bool isHard = false;
	public static bool isEndless = false;
	public static bool isBoss = false;
	public static int isBossType;
	public static int isEndlessType;
	/// <summary>
	/// One entry per hero slot, 1 when selected; selectHeroes keeps at most five entries at 1, and
	/// slot i shows icon arrNameIconHeroes[i - 1].
	/// </summary>
	public static int [] arrSelectHeroes = new int[14];
	/// <summary>
	/// Star count per hard level, indexed by level - 1; Stage resets the entries of locked levels
	/// to 0.
	/// </summary>
	public static int [] arrStarHard = new int[61];
	public static int lastSelect;
	public static int levelSelected;
	/// <summary>
	/// Highest unlocked easy and hard level; Awake lifts 0 to 1 so at least level 1 is open.
	/// </summary>
	public static int levelUnlock;
	public static int levelUnlockHard;
	public GameObject [] arrMapIcon;
	public tk2dTextMesh txtDesMap; 	
	public tk2dTextMesh txtNameMap; 
	public tk2dTextMesh txtNameHero; 
	public tk2dTextMesh txtNameHeroBand; 
	public tk2dTextMesh txtTypeGame;
	public GameObject btnQuestion;
	/// <summary>
	/// Hero IDs matched against map data in SelectLevel; the position of a match also indexes
	/// arrNameHeroes and arrHeroesIcon.
	/// </summary>
	private string [] arrIDHeroes = new string [] {"40011","40021","40031","40041","40051","40061","40071","40081","40091","40111","40112"};
	public GameObject [] arrHeroesIcon;
	private string [] arrNameIconHeroes = new string [] {"UI_Battle_BigSkill__jiansheng","UI_Battle_BigSkill__xiaohei","UI_Battle_BigSkill__xiongmao","UI_Battle_BigSkill__shenniu","UI_Battle_BigSkill__baihu","UI_Battle_BigSkill__huonv","UI_Battle_BigSkill__meidusha","UI_Battle_BigSkill__fengxing","UI_Battle_BigSkill__nvm","UI_Battle_BigSkill__tiny","UI_Battle_BigSkill__tiny","UI_Battle_BigSkill__enchantress"};
	private string [] arrNameHeroes = new string [] {"Yurnero","Traxex","Earthshaker","Mirana","Lina","Medusa","Windrunner","Pandaren","NeverMore","Tiny","Enchantress"};
	public GameObject [] _arrHeroesSelected;
	public tk2dSprite _bgMap;

	void Awake(){
		isBoss = false;

		// Saves through the object tagged Save, when one exists, each time this screen wakes.
		if(GameObject.FindGameObjectWithTag("Save") != null){
			GameObject.FindGameObjectWithTag("Save").GetComponent<SaveLocalGame>().saveGame();
		}

		AudioController.PlayMusic ("MenuBG");
		if(isHard){
			_switchBtn.SetSprite("UI_Button_qiehuanjingying");
			MapEasy.SetActive(false);
			MapHard.SetActive(true);
		}
		else{
			_switchBtn.SetSprite("UI_Button_qiehuanputong");
			MapEasy.SetActive(true);
			MapHard.SetActive(false);
		}
		if(levelUnlock == 0 ){
			levelUnlock = 1;
		}
		if(levelUnlockHard == 0 ){
			levelUnlockHard = 1;
		}
		if(isHard){
			_switchBtn.SetSprite("UI_Button_qiehuanjingying");
			isHard = true;
			MapEasy.SetActive(false);
			MapHard.SetActive(true);
		}
		else{
			_switchBtn.SetSprite("UI_Button_qiehuanputong");
			isHard = false;
			MapEasy.SetActive(true);
			MapHard.SetActive(false);
		}
		// Order matters: CheckLevelComplete marks missions before CheckHasMission counts them, so
		// the marker reflects progress saved before this screen opened.
		HeroesSelect();
		CheckLevelComplete();
		CheckHasMission();
		isEndless = false;
	}
	/// <summary>
	/// Callback for the exit dialog: YES quits the application, NO leaves the screen as it is.
	/// </summary>
	private void onDialogClose(AndroidDialogResult result) {
		switch(result) {
		case AndroidDialogResult.YES:
			Application.Quit();
			break;
		case AndroidDialogResult.NO:
			break;
		}
	}
	/// <summary>
	/// The answer arrives later through onDialogClose.
	/// </summary>
	private void showExitPopUp(){
		AndroidDialog dialog = AndroidDialog.Create("Exit", "Do you want to exit the game?");
		dialog.ActionComplete += onDialogClose;
	}
	void Update() {
		// Currency is re-read from SaveLocalGame every frame, so changes from the shop, slot
		// machine or rewards show at once.
		txtGem.text = SaveLocalGame._gemGame + string.Empty;
		txtGold.text = SaveLocalGame._goldGame + string.Empty;
		if(SaveLocalGame.isPurCom){
			btnFirstPur.SetActive(false);
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Back key: with both panels closed it asks to quit after a 0.2 s delay; otherwise it
			// only closes the panels.
			if(!_selectHeroes.activeSelf && !_inforMap.activeSelf){
				Invoke("showExitPopUp", 0.2f);
			}
			else{
				closePanels();
			}
		}
	}
	void OpenPopUpGift(tk2dUIItem item){
		item.gameObject.SetActive(false);
		GiftPopUp.SetActive(true);
	}
	/// <summary>
	/// Shows the mission marker only when at least one entry equals exactly 1; entries with any
	/// other value do not count.
	/// </summary>
	void CheckHasMission(){
		int numCount = 0;
		for (int i = 0; i < SaveLocalGame.arrMissionComplete.Length; i++) {
			if(SaveLocalGame.arrMissionComplete[i] == 1){
				numCount ++;
			}
		}
		if(numCount == 0){
			activeMission.SetActive(false);
		}
		else{
			activeMission.SetActive(true);
		}
	}

	/// <summary>
	/// Flips the static isHard flag; Stage reads it every frame, so the level buttons switch to the
	/// other mode's unlock state and stars.
	/// </summary>
	public void SwitchMap(){
		AudioController.Play ("ButtonCommon");
		if(!isHard){
			_switchBtn.SetSprite("UI_Button_qiehuanjingying");
			isHard = true;
			MapEasy.SetActive(false);
			MapHard.SetActive(true);
		}
		else{
			_switchBtn.SetSprite("UI_Button_qiehuanputong");
			isHard = false;
			MapEasy.SetActive(true);
			MapHard.SetActive(false);
		}
	}
	/// <summary>
	/// Re-checks missions on close so the marker follows any change made inside the panel.
	/// </summary>
	public void CloseMission(){
		AudioController.Play ("ButtonCommon");
		_Mission.SetActive(false);
		CheckHasMission();
	}
	public void OpenMission(){
		AudioController.Play ("ButtonCommon");
		_Mission.SetActive(true);
	}
	void OpenSlotMachine(){
		AudioController.Play ("ButtonCommon");
		SlotMachine.SetActive(true);
	}
	void OpenFirstPurchase(){
		AudioController.Play ("ButtonCommon");
		firstPurchase.SetActive(true);
		
	}
	void CloseFirstPurchase(){
		AudioController.Play ("ButtonCommon");
		firstPurchase.SetActive(false);
	}
	/// <summary>
	/// With no purchase on record this only opens the shop. With one, it grants 20000 gold, 10 gems
	/// and one level on tower entry 6 up to a cap of 6, and sets isPurCom so Update keeps the
	/// button hidden.
	/// </summary>
	void GetFirstPurchase(){
		AudioController.Play ("ButtonCommon");
		if(!SaveLocalGame.isPur){
			SHOP.SetActive(true);
			firstPurchase.SetActive(false);
		}
		else{
			firstPurchase.SetActive(false);
			btnFirstPur.SetActive(false);
			SaveLocalGame.isPurCom = true;
			SaveLocalGame._goldGame += 20000;
			SaveLocalGame._gemGame += 10;
			if(SaveLocalGame.arrTowerLevel[6] < 6){
				SaveLocalGame.arrTowerLevel[6] ++;
			}
			SaveLocalGame.issda = true;
		}
	}
	void openFanpage(){
		AudioController.Play ("ButtonCommon");
		OpenFacebookPage ();
	}
	/// <summary>
	/// Opens the app-scheme link first, then the web page when no more than one second of level
	/// time has passed between the two reads.
	/// </summary>
	void OpenFacebookPage () {
		
		float loadingTime = Time.timeSinceLevelLoad;
		Application.OpenURL("fb://profile/000000000000000");
		if (Time.timeSinceLevelLoad - loadingTime <= 1) {
			Application.OpenURL("https://fanpage.example/");
		}
	}

	void OpenShop(){
		AudioController.Play ("ButtonCommon");
		SHOP.SetActive(true);
	}

	/// <summary>
	/// Boss mode opens only when levelUnlock is above 40. Random.Range(0, 6) yields 0 to 5, each
	/// mapped to one map ID whose texts fill the info panel. The hero icon and name are fixed to
	/// entry 8, and the mode is recorded in the static flags.
	/// </summary>
	void OpenBoss(){
		if (levelUnlock > 40){
			AudioController.Play ("ButtonCommon");
			btnQuestion.SetActive(true);
			isBossType = Random.Range(0, 6);
			MapLevel map = new MapLevel();
			switch(isBossType){
			case 0:
				CSVReader.getInforMap("400101", map);
				break;
			case 1:
				CSVReader.getInforMap("300101", map);
				break;
			case 2:
				CSVReader.getInforMap("300301", map);
				break;
			case 3:
				CSVReader.getInforMap("300501", map);
				break;
			case 4:
				CSVReader.getInforMap("300701", map);
				break;
			case 5:
				CSVReader.getInforMap("300901", map);
				break;
			default:
				break;
			}

			txtDesMap.text = 	XMLReader.GetContentText(map.desMap);
			txtNameMap.text = 	XMLReader.GetContentText(map.textMap);
			for (int i = 0; i < arrHeroesIcon.Length; i++) {
				if(i == 8){
					arrHeroesIcon[i].SetActive(true);
				}
				else{
					arrHeroesIcon[i].SetActive(false);
				}
			}
			txtNameHero.text = arrNameHeroes[8];
			
			_selectHeroes.SetActive(false);
			_inforMap.SetActive(true);
			txtTypeGame.text = "Time count down";
			_selectHeroes.SetActive(false);
			_inforMap.SetActive(true);
			isBoss = true;
			isEndless = false;
		}
		else{
			AndroidMessage.Create("Boss", "Pass Level 40 is unlock Boss mode!");
		}
	}

	/// <summary>
	/// Same flow as OpenBoss, gated on levelUnlock above 30 and using Random.Range(0, 4), which
	/// gives 0 to 3; it sets isEndless and clears isBoss.
	/// </summary>
	void OpenEndless(){
		if (levelUnlock > 30){
			AudioController.Play ("ButtonCommon");
			btnQuestion.SetActive(true);
			isEndlessType = Random.Range(0, 4);
			MapLevel map = new MapLevel();
			switch(isEndlessType){
			case 0:
				CSVReader.getInforMap("200101", map);
				break;
			case 1:
				CSVReader.getInforMap("200102", map);
				break;
			case 2:
				CSVReader.getInforMap("200102", map);
				break;
			case 3:
				CSVReader.getInforMap("200103", map);
				break;
			default:
				break;
			}

			txtDesMap.text = 	XMLReader.GetContentText(map.desMap);
			txtNameMap.text = 	XMLReader.GetContentText(map.textMap);
			for (int i = 0; i < arrHeroesIcon.Length; i++) {
				if(i == 8){
					arrHeroesIcon[i].SetActive(true);
				}
				else{
					arrHeroesIcon[i].SetActive(false);
				}
			}
			txtNameHero.text = arrNameHeroes[8];
			
			_selectHeroes.SetActive(false);
			_inforMap.SetActive(true);
			txtTypeGame.text = "Endless";
			_selectHeroes.SetActive(false);
			_inforMap.SetActive(true);
			isBoss = false;
			isEndless = true;
		}
		else{
			AndroidMessage.Create("Endless", "Pass Level 30 is unlock Endless mode!");
		}
	}
	/// <summary>
	/// Awards missions from saved progress by moving an entry from 0 to 1; entries holding any
	/// other value are left alone. For easy stars it counts levels with at least one star, with
	/// thresholds 1, 10, 30 and 60 for entries 0 to 3; for example, 12 starred levels set entries 0
	/// and 1.
	/// </summary>
	void CheckLevelComplete(){
		//1
		int count = 0;
		for (int i = 0; i < SaveLocalGame.arrStarEasy.Length; i++) {
			if(SaveLocalGame.arrStarEasy[i] > 0){
				count ++;
			}
		}
		if(count > 0  && SaveLocalGame.arrMissionComplete[0] == 0){
			SaveLocalGame.arrMissionComplete[0] = 1;
		}
		//2
		if(count > 9 && SaveLocalGame.arrMissionComplete[1] == 0){
			SaveLocalGame.arrMissionComplete[1] = 1;
		}
		//3
		if(count > 29 && SaveLocalGame.arrMissionComplete[2] == 0){
			SaveLocalGame.arrMissionComplete[2] = 1;
		}
		//4
		if(count > 59 && SaveLocalGame.arrMissionComplete[3] == 0){
			SaveLocalGame.arrMissionComplete[3] = 1;
		}
		//5
		int count2 = 0;
		// Hard stars use the same thresholds, for entries 4 to 7.
		for (int i = 0; i < arrStarHard.Length; i++) {
			if(arrStarHard[i] > 0){
				count2 ++;
			}
		}
		if(count2 > 0 && SaveLocalGame.arrMissionComplete[4] == 0){
			SaveLocalGame.arrMissionComplete[4] = 1;
		}
		//6
		if(count2 > 9 && SaveLocalGame.arrMissionComplete[5] == 0){
			SaveLocalGame.arrMissionComplete[5] = 1;
		}
		//7
		if(count2 > 29 && SaveLocalGame.arrMissionComplete[6] == 0){
			SaveLocalGame.arrMissionComplete[6] = 1;
		}
		//8
		if(count2 > 59 && SaveLocalGame.arrMissionComplete[7] == 0){
			SaveLocalGame.arrMissionComplete[7] = 1;
		}
		//9
		int count3 = SaveLocalGame.arrEndlessMission.Count;
		// Entries 8 and 9 need at least 1 and at least 5 endless records.
		if(count3 > 0 && SaveLocalGame.arrMissionComplete[8] == 0){
			SaveLocalGame.arrMissionComplete[8] = 1;
		}
		//10
		if(count3 > 4 && SaveLocalGame.arrMissionComplete[9] == 0){
			SaveLocalGame.arrMissionComplete[9] = 1;
		}
		//11
		int lenghtSaveTower = 0;
		// Counts towers with a non-zero level: at least 3, 5 and 8 such towers set entries 12, 13
		// and 14.
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] != 0){
				lenghtSaveTower ++;
			}
		}
		if(lenghtSaveTower > 2 && SaveLocalGame.arrMissionComplete[12] == 0){
			SaveLocalGame.arrMissionComplete[12] = 1;
		}
		//12
		if(lenghtSaveTower > 4 && SaveLocalGame.arrMissionComplete[13] == 0){
			SaveLocalGame.arrMissionComplete[13] = 1;
		}
		//13
		if(lenghtSaveTower > 7 && SaveLocalGame.arrMissionComplete[14] == 0){
			SaveLocalGame.arrMissionComplete[14] = 1;
		}
		//14
		int lenghtSaveTowerLevel = 0;
		// Entries 15, 16 and 17 each need any one tower above level 1, 2 and 5 respectively.
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] > 1){
				lenghtSaveTowerLevel ++;
			}
		}
		if(lenghtSaveTowerLevel > 0 && SaveLocalGame.arrMissionComplete[15] == 0){
			SaveLocalGame.arrMissionComplete[15] = 1;
		}
		
		//15
		int lenghtSaveTowerLevel2 = 0;
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] > 2){
				lenghtSaveTowerLevel2 ++;
			}
		}
		if(lenghtSaveTowerLevel2 > 0 && SaveLocalGame.arrMissionComplete[16] == 0){
			SaveLocalGame.arrMissionComplete[16] = 1;
		}
		
		//16
		int lenghtSaveTowerLevel3 = 0;
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] > 5){
				lenghtSaveTowerLevel3 ++;
			}
		}
		if(lenghtSaveTowerLevel3 > 0 && SaveLocalGame.arrMissionComplete[17] == 0){
			SaveLocalGame.arrMissionComplete[17] = 1;
		}
		//17
		int lenghtSaveTowerLevel4 = 0;
		// Entry 18 needs at least three towers above level 2, and entry 19 at least seven towers
		// above level 5.
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] > 2){
				lenghtSaveTowerLevel4 ++;
			}
		}
		if(lenghtSaveTowerLevel4 > 2 && SaveLocalGame.arrMissionComplete[18] == 0){
			SaveLocalGame.arrMissionComplete[18] = 1;
		}
		//18
		int lenghtSaveTowerLevel5 = 0;
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] > 5){
				lenghtSaveTowerLevel5 ++;
			}
		}
		if(lenghtSaveTowerLevel5 > 6 && SaveLocalGame.arrMissionComplete[19] == 0){
			SaveLocalGame.arrMissionComplete[19] = 1;
		}
		
	}
	/// <summary>
	/// Moves from the map info panel to hero selection.
	/// </summary>
	public void nextSelectHeroes(){
		AudioController.Play ("ButtonTouchOn");
		_selectHeroes.SetActive(true);
		_inforMap.SetActive(false);
	}
	public void closePanels(){
		AudioController.Play ("ButtonTouchOn");
		_selectHeroes.SetActive(false);
		_inforMap.SetActive(false);
	}
	//-----------------------Selectt Heroes------------------------
	public void selectHeroes(int type){
		// Toggles hero slot type while keeping at most five selected: when five are already
		// picked, the most recently picked hero is dropped for the new one. For example, with 1,
		// 2, 3, 4, 5 picked and lastSelect 5, picking 7 leaves 1, 2, 3, 4, 7 and lastSelect 7.
		// Deselecting does not change lastSelect.
		AudioController.Play ("ButtonCommon");
		int count = 0;
		for (int i = 0; i < arrSelectHeroes.Length; i++) {
			if(arrSelectHeroes[i] == 1){
				count ++;
			}
		}
		if(arrSelectHeroes[type] == 0){
			if(count < 5){
				arrSelectHeroes[type] = 1;
				lastSelect = type;
			}
			else{
				arrSelectHeroes[lastSelect] = 0;
				arrSelectHeroes[type] =1;
				lastSelect = type;
			}
		}
		else{
			arrSelectHeroes[type] = 0;
		}
		// Redraws the five slots in index order: each selected hero fills the next slot with its
		// icon, and each unselected one hides the slot at the current position.
		int countt = 0;
		for (int i = 0; i < arrSelectHeroes.Length; i++) {
			if(arrSelectHeroes[i] == 1){
				if(countt < 5) {
					_arrHeroesSelected[countt].SetActive(true);
					_arrHeroesSelected[countt].GetComponent<tk2dSprite>().SetSprite(arrNameIconHeroes[i - 1]);
					countt ++;
				}
			}
			else{
				if(countt < 5){
					_arrHeroesSelected[countt].SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Same redraw as selectHeroes without changing the selection; Awake uses it to show heroes
	/// kept in the static array.
	/// </summary>
	void HeroesSelect(){
		AudioController.Play ("ButtonCommon");
			int countt = 0;
			for (int i = 0; i < arrSelectHeroes.Length; i++) {
				if(arrSelectHeroes[i] == 1){
					if(countt < 5) {
						_arrHeroesSelected[countt].SetActive(true);
						_arrHeroesSelected[countt].GetComponent<tk2dSprite>().SetSprite(arrNameIconHeroes[i - 1]);
						countt ++;
					}
				}
				else{
					if(countt < 5){
						_arrHeroesSelected[countt].SetActive(false);
					}
				}
			}
		
	}

	//------------Select Level-----
	void SelectLevel(tk2dUIItem uiItem){
		// Reads the level from the item's Stage; without one, the previous levelSelected is
		// reused.
		AudioController.Play ("ButtonCommon");
		isBoss = false;
		isEndless = false;
		btnQuestion.SetActive(false);
		if(uiItem.gameObject.GetComponent<Stage>() != null){
			levelSelected = uiItem.gameObject.GetComponent<Stage>().level;
		}
		// Builds the map ID from 10, a two-digit level and 01: level 7 gives 100701, level 23
		// gives 102301.
		string level = string.Empty;
		if(levelSelected < 10){
			level = "0" + levelSelected;
		}
		else{
			level = levelSelected + string.Empty;
		}
		
		MapLevel map = new MapLevel();
		CSVReader.getInforMap("10" + level + "01", map);
		txtDesMap.text = 	XMLReader.GetContentText(map.desMap);
		txtNameMap.text = 	XMLReader.GetContentText(map.textMap);
		_selectHeroes.SetActive(false);
		_inforMap.SetActive(true);
		// Type 0 is the standard mode; every other value is labeled as a countdown.
		if(map.Type == "0"){
			txtTypeGame.text = "Standand";
		}
		else{
			txtTypeGame.text = "Time count down";
		}
		// An empty heroesBand clears the banned-hero label; an ID not found in arrIDHeroes leaves
		// the old text in place.
		if(map.heroesBand != string.Empty){
			for (int i = 0; i < arrIDHeroes.Length; i++) {
				if(map.heroesBand == arrIDHeroes[i]){
					txtNameHeroBand.text = arrNameHeroes[i];
				}
			}
		}
		else{
			txtNameHeroBand.text = string.Empty;
		}
		// Shows only the icon whose ID matches heroesIcon and sets its name; with no match, every
		// icon is hidden and the name stays.
		for (int i = 0; i < arrIDHeroes.Length; i++) {
			if(map.heroesIcon == arrIDHeroes[i]){
				txtNameHero.text = arrNameHeroes[i];
				arrHeroesIcon[i].SetActive(true);
			}
			else{
				arrHeroesIcon[i].SetActive(false);
			}
		}
		// Shows only map icon levelSelected - 1.
		for (int i = 0; i < arrMapIcon.Length; i++) {
			if(i == levelSelected - 1){
				arrMapIcon[i].SetActive(true);
			}
			else{
				arrMapIcon[i].SetActive(false);
			}
		}
		// Backgrounds cycle in blocks of ten levels: 1-10 and 31-40 share one, 11-20 and 41-50
		// another, and 21-30 and 51-60 the third. Any other value keeps the current sprite.
		if(levelSelected > 0 && levelSelected < 11){
			_bgMap.SetSprite("Map_Ground_forrest");
		}
		else if(levelSelected > 10 && levelSelected < 21){
			_bgMap.SetSprite("Map_Ground_02");
		}
		else if(levelSelected > 20 && levelSelected < 31){
			_bgMap.SetSprite("Map_Ground_03");
		}
		else if(levelSelected > 30 && levelSelected < 41){
			_bgMap.SetSprite("Map_Ground_forrest");
		}
		else if(levelSelected > 40 && levelSelected < 51){
			_bgMap.SetSprite("Map_Ground_02");
		}
		else if(levelSelected > 50 && levelSelected < 61){
			_bgMap.SetSprite("Map_Ground_03");
		}
	}
	/// <summary>
	/// Loads the gameplay scene only when at least one hero is selected; otherwise it shows a
	/// message in Vietnamese or English, chosen by system language.
	/// </summary>
	public void PlayGame(){
		int count = 0 ;
		for (int i = 0; i < arrSelectHeroes.Length; i++) {
			if(arrSelectHeroes[i] == 1){
				count ++;
			}
		}
		if(count > 0){
			AudioController.Play ("ButtonCommon");
			Application.LoadLevel("GamePlay");
		}
		else{
			if(Application.systemLanguage == SystemLanguage.Vietnamese){
				AndroidMessage.Create ("Chọn tướng", "Chọn ít nhất một vị tướng để bắt đầu");
			}
			else{
				AndroidMessage.Create ("Select Heroes", "Select your heroes to Start");
			}
			
			///thong bao chua chon tuong
		}
	}

	/// <summary>
	/// Sets the static SettingGame.typeOpenShop before loading the Upgrade scene, so the value is
	/// already in place when that scene starts.
	/// </summary>
	public void Upgrade()
	{
		AudioController.Play ("ButtonCommon");
		SettingGame.typeOpenShop = 1;
		Application.LoadLevel("Upgrade");
	}
}
