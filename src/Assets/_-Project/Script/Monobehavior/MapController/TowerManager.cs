/*
 * Routes map taps through static state. A tap on a prop or an enemy sets it as _target, and a tap
 * on an empty build spot opens the buy label there. A tap on a tower fills UpgradePanel with
 * prices and opens it. The BuyTower methods read posBuy, so a Build tap must come before any
 * purchase. While isBuy is true, targeting and spot selection are blocked, and the next tap on any
 * object closes the label. Update moves the target icon onto _target each frame, or to x -1000
 * when there is none.
 */
using UnityEngine;



public class TowerManager : MonoBehaviour
{
    public static bool isBuy = false;

    GameObject posBuy;
    public GameObject buyLabel;
    public GameObject[] towers;
    public GameObject updatePanel;
    GameObject towerPick;
    int countHeroes;


    /// <summary>
    /// countHeroes becomes the number of nonzero hero slots. It is passed to
    /// TowerLabel.VisibleLabel as the label number, so three selected heroes show label index 2.
    /// </summary>
    void Awake()
    {
        countHeroes = 0;
        for (int i = 0; i < SelectMapController.arrSelectHeroes.Length; i++)
        {
            if (SelectMapController.arrSelectHeroes[i] != 0)
            {
                countHeroes++;
            }
        }

        // isBuy is static, so it keeps its value across scene loads. Resetting it here stops a new
        // map from starting as if the buy label were still open.
        isBuy = false;
    }

    public static GameObject _target;
    public static bool isTarget = false;
    public GameObject _targetIcon;
    public tk2dSpriteCollectionData _collectionFix;

    /// <summary>
    /// Subscribes to the static EasyTouch event. OnDisable removes the same handler, so a disabled
    /// or destroyed manager stops receiving taps and re-enabling it does not add a second
    /// subscription.
    /// </summary>
    void OnEnable()
    {
        EasyTouch.On_SimpleTap += OnTouchStart;
    }

    void OnDisable()
    {
        EasyTouch.On_SimpleTap -= OnTouchStart;
    }

    /// <summary>
    /// The order of the checks matters. Target selection runs first, then the buy-label logic, then
    /// the tower/panel logic. Because a tap while isBuy is true resets isBuy before the tower
    /// check, tapping a tower with the buy label open both closes the label and opens the upgrade
    /// panel.
    /// </summary>
    void OnTouchStart(Gesture gesture)
    {
        if (gesture.pickedObject != null && gesture.pickedObject.CompareTag("Props"))
        {
            if (updatePanel.GetComponent<UpgradePanel>().isShow == false && isBuy == false)
            {
                isTarget = true;
                _target = gesture.pickedObject;
            }
        }

        if (gesture.pickedObject != null && gesture.pickedObject.CompareTag("Enemy"))
        {
            if (updatePanel.GetComponent<UpgradePanel>().isShow == false && isBuy == false)
            {
                isTarget = true;
                _target = gesture.pickedObject;
            }
        }

        // Clearing _target makes Update move the icon off screen on the next frame. isTarget is
        // left as it is.
        if (gesture.pickedObject != null && gesture.pickedObject.CompareTag("BG"))
        {
            _target = null;
            AudioController.Play("Targert");
        }



        if (gesture.pickedObject != null)
        {
            if (isBuy == true)
            {
                // The buy label is open, so this tap only hides the highlighted spot's renderer
                // and moves the label out to x -1800. No new spot is chosen.
                posBuy.GetComponent<MeshRenderer>().enabled = false;
                buyLabel.transform.position = new Vector3(-1800, 0, 1);
                isBuy = false;
            }
            else if (gesture.pickedObject.CompareTag("Build") && updatePanel.GetComponent<UpgradePanel>().isShow == false)
            {
                AudioController.Play("ButtonTouchOn");

                // posBuy is the spot that every BuyTower method builds on. The sprite swap needs a
                // tk2dSprite, but the MeshRenderer is enabled in either case so the spot becomes
                // visible.
                posBuy = gesture.pickedObject;
                if(gesture.pickedObject.GetComponent<tk2dSprite>() != null)
                {
                    gesture.pickedObject.GetComponent<tk2dSprite>().Collection = _collectionFix;
                    gesture.pickedObject.GetComponent<tk2dSprite>().SetSprite("ui_build_target");
                }
                gesture.pickedObject.GetComponent<MeshRenderer>().enabled = true;
                isBuy = true;
                buyLabel.GetComponent<TowerLabel>().VisibleLabel(posBuy.transform.position, countHeroes);
            }

            if (gesture.pickedObject.CompareTag("Tower") && isBuy == false)
            {
                towerPick = gesture.pickedObject;
                AudioController.Play("ButtonTouchOn");
                if (towerPick.GetComponent<Tower>().currentSkin < 2)
                {
                    // Scales the panel sprite by atkRange / 150, so a range of 225 gives a scale
                    // of 1.5. A currentSkin of 0 or 1 means a further upgrade exists, and its
                    // price is read for skin currentSkin + 1.
                    updatePanel.GetComponent<tk2dSprite>().scale = new Vector3(towerPick.GetComponent<Tower>().atkRange / 150.0f, towerPick.GetComponent<Tower>().atkRange / 150.0f, towerPick.GetComponent<Tower>().atkRange / 150.0f);



                    // The upgrade price comes from CSVReader.getPriceHero for an entry of
                    // Tower.arrHeroes and is parsed with float.Parse. Type 10 reads row 8, column
                    // 0 instead of its own row.
                    if (towerPick.GetComponent<Tower>().type != 10)
                    {

                        updatePanel.GetComponent<UpgradePanel>().priceUpgrade = float.Parse(CSVReader.getPriceHero(towerPick.GetComponent<Tower>().arrHeroes[towerPick.GetComponent<Tower>().type][towerPick.GetComponent<Tower>().currentSkin + 1]));
                        updatePanel.GetComponent<UpgradePanel>().priceSell = towerPick.GetComponent<Tower>().sellPrice;
                        updatePanel.GetComponent<UpgradePanel>().isMax = false;
                    }
                    else
                    {
                        updatePanel.GetComponent<UpgradePanel>().priceUpgrade = float.Parse(CSVReader.getPriceHero(towerPick.GetComponent<Tower>().arrHeroes[8][0]));
                        updatePanel.GetComponent<UpgradePanel>().priceSell = towerPick.GetComponent<Tower>().sellPrice;
                        updatePanel.GetComponent<UpgradePanel>().isMax = false;
                    }
                }
                else
                {
                    // At currentSkin 2 or above only the sell price is set. isMax makes
                    // UpgradePanel blank the upgrade text and disable its collider.
                    updatePanel.GetComponent<UpgradePanel>().priceSell = towerPick.GetComponent<Tower>().sellPrice;
                    updatePanel.GetComponent<tk2dSprite>().scale = new Vector3(gesture.pickedObject.GetComponent<Tower>().atkRange / 150.0f, gesture.pickedObject.GetComponent<Tower>().atkRange / 150.0f, gesture.pickedObject.GetComponent<Tower>().atkRange / 150.0f);
                    updatePanel.GetComponent<UpgradePanel>().isMax = true;


                }
                updatePanel.transform.position = towerPick.transform.position;

                // Upgrade and Sell act on target, so it must point at this tower before the panel
                // is shown.
                updatePanel.GetComponent<UpgradePanel>().target = towerPick;
                updatePanel.GetComponent<UpgradePanel>().isShow = true;
            }
            else
            {
                // Any tapped object that is not a tower closes the upgrade panel and parks it at x
                // -1800.
                updatePanel.GetComponent<UpgradePanel>().isShow = false;
                updatePanel.transform.position = new Vector3(-1800, 100, 0);
            }
        }
    }

    /// <summary>
    /// Each BuyTower method checks the prefab's firstPrice against GamePlayManager.golds, plays a
    /// sound, subtracts the price and instantiates the prefab at posBuy. The prefab is lowered by
    /// an offset that differs per tower. Its z is the prefab's z plus (spot y - offset) / 250, so a
    /// spot at y 250 with an offset of 20 adds 0.92. Higher spots therefore get larger z. Nothing
    /// happens when gold is short.
    /// </summary>
    public void BuyTower1()
    {
        
        if (towers[0].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
        {
            AudioController.Play("HeroBuild");
            Instantiate(towers[0], new Vector3(posBuy.transform.position.x, posBuy.transform.position.y - 20, towers[0].transform.position.z + (posBuy.transform.position.y - 20) / 250), towers[0].transform.rotation);
            GamePlayManager.golds = GamePlayManager.golds - towers[0].GetComponent<Tower>().firstPrice;
        }
    }

    /// <summary>
    /// Same as BuyTower1 with towers[1] and a 30-unit drop, but the gold is subtracted before
    /// instantiating.
    /// </summary>
    public void BuyTower2()
    {
        
        if (towers[1].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
        {
            AudioController.Play("HeroBuild");
            GamePlayManager.golds = GamePlayManager.golds - towers[1].GetComponent<Tower>().firstPrice;
            Instantiate(towers[1], new Vector3(posBuy.transform.position.x, posBuy.transform.position.y - 30, towers[1].transform.position.z + (posBuy.transform.position.y - 30) / 250), towers[1].transform.rotation);
        }
    }

    public void BuyTower3()
    {
       
        if (towers[2].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
        {
            AudioController.Play("HeroBuild");
            GamePlayManager.golds = GamePlayManager.golds - towers[2].GetComponent<Tower>().firstPrice;
            Instantiate(towers[2], new Vector3(posBuy.transform.position.x, posBuy.transform.position.y - 30, towers[2].transform.position.z + (posBuy.transform.position.y - 30) / 250), towers[2].transform.rotation);
        }
    }

    /// <summary>
    /// towers[3] drops 13 units, so a spot at y 130 places it at y 117 with z raised by 0.468.
    /// </summary>
    public void BuyTower4()
    {
        
        if (towers[3].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
        {
            AudioController.Play("HeroBuild");
            GamePlayManager.golds = GamePlayManager.golds - towers[3].GetComponent<Tower>().firstPrice;

            Instantiate(towers[3], new Vector3(posBuy.transform.position.x, posBuy.transform.position.y - 13, towers[3].transform.position.z + (posBuy.transform.position.y - 13) / 250), towers[3].transform.rotation);


        }
    }

    public void BuyTower5()
    {

        if (towers[4].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
        {
            AudioController.Play("HeroBuild");

            GamePlayManager.golds = GamePlayManager.golds - towers[4].GetComponent<Tower>().firstPrice;
            Instantiate(towers[4], new Vector3(posBuy.transform.position.x, posBuy.transform.position.y - 30, towers[4].transform.position.z + (posBuy.transform.position.y - 30) / 250), towers[4].transform.rotation);
        }
    }

    /// <summary>
    /// towers[5] drops only 2 units below the spot.
    /// </summary>
    public void BuyTower6()
    {

        if (towers[5].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
        {
            AudioController.Play("HeroBuild");
            GamePlayManager.golds = GamePlayManager.golds - towers[5].GetComponent<Tower>().firstPrice;
            Instantiate(towers[5], new Vector3(posBuy.transform.position.x, posBuy.transform.position.y - 2, towers[5].transform.position.z + (posBuy.transform.position.y - 2) / 250), towers[5].transform.rotation);
        }
    }

    /// <summary>
    /// towers[6] drops 32 units, the largest offset among these methods.
    /// </summary>
    public void BuyTower7()
    {
        
        if (towers[6].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
        {
            AudioController.Play("HeroBuild");
            GamePlayManager.golds = GamePlayManager.golds - towers[6].GetComponent<Tower>().firstPrice;
            Instantiate(towers[6], new Vector3(posBuy.transform.position.x, posBuy.transform.position.y - 32, towers[6].transform.position.z + (posBuy.transform.position.y - 32) / 250), towers[6].transform.rotation);


        }
    }

    public void BuyTower8()
    {

        if (towers[7].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
        {
            AudioController.Play("HeroBuild");
            GamePlayManager.golds = GamePlayManager.golds - towers[7].GetComponent<Tower>().firstPrice;
            Instantiate(towers[7], new Vector3(posBuy.transform.position.x, posBuy.transform.position.y - 30, towers[7].transform.position.z + (posBuy.transform.position.y - 30) / 250), towers[7].transform.rotation);

        }
    }

    public void BuyTower9()
    {

        if (towers[8].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
        {
            AudioController.Play("HeroBuild");
            GamePlayManager.golds = GamePlayManager.golds - towers[8].GetComponent<Tower>().firstPrice;
            Instantiate(towers[8], new Vector3(posBuy.transform.position.x, posBuy.transform.position.y - 22, towers[8].transform.position.z + (posBuy.transform.position.y - 22) / 250), towers[8].transform.rotation);
        }
    }

    /// <summary>
    /// BuyTower11 and BuyTower12 use towers[9] and towers[10]. Both drop 22 units, like BuyTower9.
    /// </summary>
    public void BuyTower11()
    {

        if (towers[9].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
        {
            AudioController.Play("HeroBuild");
            GamePlayManager.golds = GamePlayManager.golds - towers[9].GetComponent<Tower>().firstPrice;
            Instantiate(towers[9], new Vector3(posBuy.transform.position.x, posBuy.transform.position.y - 22, towers[9].transform.position.z + (posBuy.transform.position.y - 22) / 250), towers[9].transform.rotation);


        }
    }

    public void BuyTower12()
    {

        if (towers[10].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
        {
            AudioController.Play("HeroBuild");
            GamePlayManager.golds = GamePlayManager.golds - towers[10].GetComponent<Tower>().firstPrice;
            Instantiate(towers[10], new Vector3(posBuy.transform.position.x, posBuy.transform.position.y - 22, towers[10].transform.position.z + (posBuy.transform.position.y - 22) / 250), towers[10].transform.rotation);
        }
    }

    /// <summary>
    /// Runs every frame, so the icon follows a moving enemy. A destroyed target compares equal to
    /// null under Unity's object equality, which sends the icon off screen.
    /// </summary>
    void Update()
    {
        if(_target != null)
        {
            _targetIcon.transform.position = _target.transform.position;
        }
        else
        {
            _targetIcon.transform.position = new Vector3(-1000, 0, 0);
        }
    }
}
