/*
 * Sells in-game currency packs and hero upgrades through an Android billing manager and applies
 * the rewards to the static save data. init registers every product identifier, subscribes the
 * purchase, consume and setup callbacks, and then loads the store. Once setup reports back,
 * product details are requested, and their prices are written into static strings and the shop's
 * text meshes. A purchase goes from a Buy method to purchase, then OnProductPurchased, then
 * Consume, then OnProductConsumed and finally UnlockProducts, so a reward is granted only after
 * the consume step succeeds. Prices and the inited flag are static and shared by all instances,
 * and a separate set of handlers reports iOS store init and restore results.
 */
using UnityEngine;

public class ShopController : MonoBehaviour {

	public const string ANDROID_TEST_PURCHASED = "android.test.purchased";
	/// <summary>
	/// Store product identifiers. Each one is registered in init, priced in
	/// OnRetrieveProductsFinised and matched as a case label in UnlockProducts, so each value must
	/// equal the identifier set up in the store.
	/// </summary>
	public const string _10000Diamon = "10000diamons";
	public const string _25000Diamon = "25000diamons";
	public const string _60000Diamon = "60000diamons";
	public const string _150000Diamon = "150000diamons";
	public const string _350000Diamon = "350000diamons";
	
	/// <summary>
	/// Stone packs add to SaveLocalGame._gemGame, while the diamond packs above add to
	/// SaveLocalGame._goldGame.
	/// </summary>
	public const string _5stones = "5stones";
	public const string _12stones = "12stones";
	public const string _25stones = "25stones";
	public const string _60stones = "60stones";
	public const string _150stones = "150stones";

	/// <summary>
	/// buy_* products raise one hero's level by one, and max_* products set one hero's level to 6
	/// (see UnlockProducts).
	/// </summary>
	public const string buy_lina = "buy_lina";
	public const string buy_win = "buy_win";
	public const string buy_enc = "buy_enc";
	public const string max_dro = "max_dro";
	public const string max_ear = "max_ear";
	public const string max_sla = "max_sla";
	public const string max_gor = "max_gor";
	public const string max_pri = "max_pri";
	public const string max_pan = "max_pan";
	public const string max_win = "max_win";
	public const string max_yur = "max_yur";
	public const string max_nvm = "max_nvm";
	public const string max_tiny = "max_tiny";
	public const string max_enc = "max_enc";
	
	/// <summary>
	/// Shop is hidden by CloseShop. RestoreOb is shown only when the iOS store init succeeds.
	/// </summary>
	public GameObject Shop, RestoreOb;
	/// <summary>
	/// Labels that receive the store's price text after product details load. They must be assigned
	/// in the Inspector, because OnRetrieveProductsFinised writes to them directly.
	/// </summary>
	public tk2dTextMesh txt10000Diamons, txt25000Diamons, txt60000Diamons, txt150000Diamons, txt350000Diamons;
	public tk2dTextMesh txt5Stones, txt12Stones, txt25Stones, txt60Stones, txt150Stones;
	
	/// <summary>
	/// Price text for the single-hero products. Unlike the max_* strings below,
	/// OnRetrieveProductsFinised never overwrites these three.
	/// </summary>
	public static string buy_linaPR  = "3.99$";
	public static string buy_winPR  = "3.99$";	
	public static string buy_encPR  = "3.99$";	
	
	/// <summary>
	/// Initial price text for the max-level products, replaced by the store's price once product
	/// details are retrieved successfully.
	/// </summary>
	public static string max_droPR  = "9.99$";
	public static string max_earPR  = "14.99$";
	public static string max_slaPR  = "19.99$";
	public static string max_gorPR  = "14.99$";
	public static string max_priPR  = "14.99$";
	public static string max_panPR  = "14.99$";
	public static string max_winPR  = "19.99$";
	public static string max_yurPR  = "9.99$";
	public static string max_NVMPR = "29.99$";
	public static string max_TinyPR = "24.99$";
	public static string max_encPR  = "24.99$";
	
	/// <summary>
	/// These stay null until OnRetrieveProductsFinised fills them from the store, so anything that
	/// reads them earlier gets null.
	/// </summary>
	public static string  _10000DiamonPR, _25000DiamonPR, _60000DiamonPR, _150000DiamonPR, _350000DiamonPR;
	public static string  _5stonesPR, _12stonesPR, _25stonesPR, _60stonesPR, _150stonesPR;
	
	/// <summary>
	/// Runs the billing setup whenever a shop instance starts; the static inited flag turns later
	/// calls into no-ops.
	/// </summary>
	void Start() {
		init();
	}

	/// <summary>
	/// Static, so every ShopController shares it. OnBillingConnected sets it to true whether or not
	/// setup succeeded, which stops init from registering products and subscribing handlers again.
	/// </summary>
	public static bool inited;

	/// <summary>
	/// Registers every product identifier with the billing manager before loadStore, because
	/// product details and purchases are later looked up by these identifiers.
	/// </summary>
	public void init() {
		if(!inited) {
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(_10000Diamon);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(_25000Diamon);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(_60000Diamon);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(_150000Diamon);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(_350000Diamon);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(_5stones);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(_12stones);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(_25stones);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(_60stones);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(_150stones);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(buy_lina);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(buy_win);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(buy_enc);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(max_dro);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(max_ear);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(max_sla);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(max_gor);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(max_pri);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(max_pan);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(max_win);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(max_yur);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(max_nvm);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(max_tiny);
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.addProduct(max_enc);

			// These are static events. The inited guard keeps a second init from attaching the
			// handlers again, which would make each purchase and consume run its handler twice and
			// grant the reward twice.
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
			AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

			// Starts the billing connection; the result arrives later in OnBillingConnected.
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.loadStore();
		}
	}

	#region new plugins  
	void OnDisable(){
		if(SA_Singleton<AndroidInAppPurchaseManager>.Instance != null) {
		}
	}

	/// <summary>
	/// Shows the restore button only after the iOS store reports a successful init. On failure the
	/// button is left as it was.
	/// </summary>
	void OnStoreKitInitComplete(ISN_Result result) {
		if(result.IsSucceeded) {
			if(RestoreOb != null) {
				RestoreOb.SetActive(true);
			}
		}else {
		}
	}

	void OnTransactionComplete (IOSStoreKitResult response){
	}

	/// <summary>
	/// Tells the player the outcome of RestorePurchase with a native popup.
	/// </summary>
	void OnRestoreComplete(IOSStoreKitRestoreResult res) {
		if(res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Success", "Restore Compleated");
		}else {
			IOSNativePopUpManager.showMessage("Error", "Restore not completing successfully");
		}
	}

	/// <summary>
	/// Unsubscribes itself first so that it handles only one setup result. It then marks setup as
	/// done and, on success, chains into the product-detail request.
	/// </summary>
	void OnBillingConnected(BillingResult result) {
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		inited = true;
		if(result.isSuccess) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised; //subscribe for product requst complete event
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.retrieveProducDetails();   //request all aviaible products from google play
			
		}
	}
	

	/// <summary>
	/// Unsubscribes itself so that a later retrieval result is not handled here again. On success
	/// it looks up each product's details, copies each price into the static price strings, and
	/// shows the diamond and stone prices on the text meshes. On failure the earlier strings stay
	/// unchanged.
	/// </summary>
	private void OnRetrieveProductsFinised(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		if(result.isSuccess) {
			GoogleProductTemplate p1 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (_10000Diamon);
			GoogleProductTemplate p2 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (_25000Diamon);
			GoogleProductTemplate p3 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (_60000Diamon);
			GoogleProductTemplate p4 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (_150000Diamon);
			GoogleProductTemplate p5 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (_350000Diamon);
			GoogleProductTemplate p6 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (_5stones);
			GoogleProductTemplate p7 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (_12stones);
			GoogleProductTemplate p8 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (_25stones);
			GoogleProductTemplate p9 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (_60stones);
			GoogleProductTemplate p10 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (_150stones);
			GoogleProductTemplate p11 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (buy_lina);
			GoogleProductTemplate p12 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (buy_enc);
			GoogleProductTemplate p13 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (buy_win);
			GoogleProductTemplate max1 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (max_dro);
			GoogleProductTemplate max2 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (max_ear);
			GoogleProductTemplate max3 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (max_sla);
			GoogleProductTemplate max4 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (max_gor);
			GoogleProductTemplate max5 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (max_pri);
			GoogleProductTemplate max6 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (max_pan);
			GoogleProductTemplate max7 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (max_win);
			GoogleProductTemplate max8 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (max_yur);
			GoogleProductTemplate max9 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (max_nvm);
			GoogleProductTemplate max10 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (max_tiny);
			GoogleProductTemplate max11 = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails (max_enc);

			// The price is converted with ToString, so the labels show whatever text form the
			// product template's price takes.
			_10000DiamonPR = p1.price.ToString();
			_25000DiamonPR = p2.price.ToString();
			_60000DiamonPR = p3.price.ToString();
			_150000DiamonPR = p4.price.ToString();
			_350000DiamonPR = p5.price.ToString();
					
			_5stonesPR = p6.price.ToString();
			_12stonesPR = p7.price.ToString();
			_25stonesPR = p8.price.ToString();
			_60stonesPR = p9.price.ToString();
			_150stonesPR = p10.price.ToString();

			max_droPR = max1.price.ToString();
			max_earPR = max2.price.ToString();
			max_slaPR = max3.price.ToString();
			max_gorPR = max4.price.ToString();
			max_priPR = max5.price.ToString();
			max_panPR = max6.price.ToString();
			max_winPR = max7.price.ToString();
			max_yurPR = max8.price.ToString();
			max_NVMPR = max9.price.ToString();
			max_TinyPR = max10.price.ToString();
			max_encPR = max11.price.ToString();
		
			// Only the diamond and stone labels are updated here; hero product prices are exposed
			// only through the static strings.
			txt10000Diamons.text = _10000DiamonPR;
			txt25000Diamons.text = _25000DiamonPR;
			txt60000Diamons.text = _60000DiamonPR;
			txt150000Diamons.text = _150000DiamonPR;
			txt350000Diamons.text = _350000DiamonPR;
			
			txt5Stones.text = _5stonesPR;
			txt12Stones.text = _12stonesPR;
			txt25Stones.text = _25stonesPR;
			txt60Stones.text = _60stonesPR;
			txt150Stones.text = _150stonesPR;
		}else {
		}
	}
	
	
	
	/// <summary>
	/// First step after a successful purchase: the product is consumed before any reward is given.
	/// The reward comes in OnProcessingConsumeProduct once the consume result arrives.
	/// </summary>
	private void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(purchase.SKU);   //you have to consume your product to make it avalibale for purchase again
	}
	
	/// <summary>
	/// Second step: the consume succeeded, so the purchased SKU's reward is applied.
	/// </summary>
	private void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		UnlockProducts (purchase.SKU);
	}
	
	/// <summary>
	/// Failed purchases are ignored, so nothing is consumed or granted.
	/// </summary>
	private void OnProductPurchased(BillingResult result) {
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		}else {
		}
	}
	
	/// <summary>
	/// Only a successful consume leads to UnlockProducts; a failed consume grants nothing.
	/// </summary>
	private void OnProductConsumed(BillingResult result) {
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		}else {
			
		}
	}
	/// <summary>
	/// Applies the reward for one product identifier to the static save data, and sets isPur on
	/// every call, even when the identifier matches no case. Currency packs add a fixed amount; for
	/// example, _60000Diamon turns 1500 gold into 61500. buy_* add one level to a hero slot, and
	/// max_* set the slot to 6 whatever it held, so max_gor turns level 2 into 6. The hero cases
	/// then refresh the UpgradeManager on the object tagged Manager, which must exist in the scene
	/// at that moment.
	/// </summary>
	public static void UnlockProducts(string productIdentifier) {
		SaveLocalGame.isPur = true;
		switch (productIdentifier) {
		case _10000Diamon:
			SaveLocalGame._goldGame += 10000;
			break;
		case _25000Diamon:
			SaveLocalGame._goldGame += 25000;
			break;
		case _60000Diamon:
			SaveLocalGame._goldGame += 60000;
			break;
		case _150000Diamon:
			SaveLocalGame._goldGame += 150000;
			break;
		case _350000Diamon:
			SaveLocalGame._goldGame += 350000;
			break;
		case _5stones:
			SaveLocalGame._gemGame += 5;
			break;
		case _12stones:
			SaveLocalGame._gemGame += 12;
			break;
		case _25stones:
			SaveLocalGame._gemGame += 25;
			break;
		case _60stones:
			SaveLocalGame._gemGame += 60;
			break;
		case _150stones:
			SaveLocalGame._gemGame += 150;
			break;
		// Each single-hero purchase raises one arrTowerLevel slot by one and then asks
		// UpgradeManager to refresh that same slot's hero info.
		case buy_lina:
			SaveLocalGame.arrTowerLevel[7] ++;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(7);
			break;
		case buy_win:
			SaveLocalGame.arrTowerLevel[5] ++;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(5);
			break;
		case buy_enc:
			SaveLocalGame.arrTowerLevel[10] ++;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(10);
			break;

		// Each max product writes level 6 to a fixed slot: pri 0, yur 1, pan 2, dro 3, ear 4, win
		// 5, gor 6, sla 7, nvm 8, tiny 9, enc 10. BuyMax uses the same numbering for its type
		// argument.
		case max_pri:
			SaveLocalGame.arrTowerLevel[0] = 6;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(0);
			break;
		case max_yur:
			SaveLocalGame.arrTowerLevel[1] = 6;		
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(1);
			break;
		case max_pan:
			SaveLocalGame.arrTowerLevel[2] = 6;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(2);
			break;
		case max_dro:
			SaveLocalGame.arrTowerLevel[3] = 6;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(3);
			break;
		case max_ear:
			SaveLocalGame.arrTowerLevel[4] = 6;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(4);
			break;
		case max_win:
			SaveLocalGame.arrTowerLevel[5] = 6;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(5);
			break;
		case max_gor:
			SaveLocalGame.arrTowerLevel[6] = 6;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(6);
			break;
		case max_sla:
			SaveLocalGame.arrTowerLevel[7] = 6;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(7);
			break;
		case max_nvm:
			SaveLocalGame.arrTowerLevel[8] = 6;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(8);
			break;
		case max_tiny:
			SaveLocalGame.arrTowerLevel[9] = 6;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(9);
			break;
		case max_enc:
			SaveLocalGame.arrTowerLevel[10] = 6;
			GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(10);
			break;
		// An unknown identifier changes nothing apart from isPur.
		default:
			
			break;
		}
	}
	#endregion

	/// <summary>
	/// Only hides the shop panel; billing state and event subscriptions are left as they are.
	/// </summary>
	public void CloseShop(){
		Shop.SetActive (false);
	}
	/// <summary>
	/// Button entry points, each starting the purchase flow for one SKU. The reward arrives later
	/// through the purchase and consume callbacks, not when the call returns.
	/// </summary>
	public void BuyDiamon1(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(_10000Diamon);
	}
	public void BuyDiamon2(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(_25000Diamon);
	}
	public void BuyDiamon3(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(_60000Diamon);
	}
	public void BuyDiamon4(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(_150000Diamon);
	}
	public void BuyDiamon5(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(_350000Diamon);
	}

	
	/// <summary>
	/// Stone pack buttons, ordered from 5 to 150 stones.
	/// </summary>
	public void BuyStone1(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(_5stones);
	}
	public void BuyStone2(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(_12stones);
	}
	public void BuyStone3(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(_25stones);
	}
	public void BuyStone4(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(_60stones);
	}
	public void BuyStone5(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(_150stones);
	}
	
	/// <summary>
	/// Static, so other scripts can start hero purchases without a ShopController reference. The
	/// rewards still depend on the callbacks that init subscribes, so init must have run first.
	/// </summary>
	public static void BuyLina(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(buy_lina);
	}
	public static void BuyEnc(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(buy_enc);
	}
	public static void BuyWind(){
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(buy_win);
	}
	
	/// <summary>
	/// Maps a hero slot number to its max-level product, and values outside 0 to 10 start no
	/// purchase. For example, BuyMax(6) buys max_gor, whose reward sets arrTowerLevel[6] to 6.
	/// </summary>
	public static void BuyMax(int type){
		switch(type){
			case 0:
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(max_pri);
			break;	
			
			case 1:
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(max_yur);
			break;	
			
			case 2:
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(max_pan);
			break;	
			
			case 3:
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(max_dro);
			break;	
			
			case 4:
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(max_ear);
			break;	
			
			case 5:
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(max_win);
			break;	
			
			case 6:
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(max_gor);
			break;	
			
			case 7:
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(max_sla);
			break;	
			
			case 8:
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(max_nvm);
			break;	
			
			case 9:
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(max_tiny);
			break;	
			
			case 10:
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.purchase(max_enc);
			break;	


			default:	
						
			break;	
		}
	}
	/// <summary>
	/// Uses the iOS purchase manager, unlike the Android calls elsewhere; OnRestoreComplete shows
	/// the outcome.
	/// </summary>
	public void RestorePurchase(){
		ISN_Singleton<IOSInAppPurchaseManager>.Instance.restorePurchases();
	}

	/// <summary>
	/// Asks the billing manager to consume every currency and hero product that the inventory lists
	/// as purchased. Each check is independent, so several owned products are all consumed in one
	/// call.
	/// </summary>
	private static void UpdateStoreData() {
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(_10000Diamon)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(_10000Diamon);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(_25000Diamon)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(_25000Diamon);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(_60000Diamon)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(_60000Diamon);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(_150000Diamon)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(_150000Diamon);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(_350000Diamon)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(_350000Diamon);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(_5stones)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(_5stones);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(_12stones)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(_12stones);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(_25stones)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(_25stones);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(_60stones)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(_60stones);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(_150stones)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(_150stones);
			}
			
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(buy_win)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(buy_win);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(buy_lina)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(buy_lina);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(buy_enc)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(buy_enc);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(max_pri)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(max_pri);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(max_yur)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(max_yur);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(max_pan)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(max_pan);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(max_dro)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(max_dro);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(max_ear)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(max_ear);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(max_gor)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(max_gor);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(max_win)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(max_win);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(max_sla)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(max_sla);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(max_nvm)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(max_nvm);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(max_tiny)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(max_tiny);
			}
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(max_enc)) {
				SA_Singleton<AndroidInAppPurchaseManager>.Instance.consume(max_enc);
			}

		}
}
