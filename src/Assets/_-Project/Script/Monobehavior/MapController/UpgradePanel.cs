/*
 * Shows the upgrade and sell prices for the tower TowerManager stores in target, and carries out
 * the upgrade or sale. Update redraws the texts, the upgrade button state and the button placement
 * every frame from priceUpgrade, priceSell, isMax and GamePlayManager.golds. isShow is set true by
 * TowerManager and cleared 0.2 seconds after Upgrade or Sell through HideShow. Until then
 * TowerManager still treats the panel as open.
 */
using UnityEngine;

public class UpgradePanel : MonoBehaviour
{
    public GameObject btnUpgrade;
    public GameObject btnSell;
    public tk2dTextMesh priceUpgradeTxt;
    public tk2dTextMesh priceSellTxt;
    public float priceUpgrade;
    public float priceSell;

    public bool isShow = false;

    public GameObject target;

    public bool isMax = false;
    void Start()
    {
        isShow = false;
    }


    void Update()
    {
        if (isMax)
        {
            priceUpgradeTxt.text = "";
            priceSellTxt.text = priceSell + "";

            btnUpgrade.GetComponent<tk2dSprite>().SetSprite("ui_build_max");
            btnUpgrade.GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            btnUpgrade.GetComponent<BoxCollider2D>().enabled = true;
            priceUpgradeTxt.text = priceUpgrade + "";
            priceSellTxt.text = priceSell + "";

            // Gold is compared with the truncated price, so a price of 150.7 needs 150 gold to
            // show the active sprite.
            if(GamePlayManager.golds >= (int)priceUpgrade)
            {
                btnUpgrade.GetComponent<tk2dSprite>().SetSprite("ui_build_lvlupbutton");
            }
            else
            {
                btnUpgrade.GetComponent<tk2dSprite>().SetSprite("ui_build_lvlupcannot");
            }
        }

        // Below y -170 the sell button moves to the right of the panel instead of below it. Above
        // y 170 the upgrade button moves to the left instead of above.
        if(transform.position.y < -170)
        {
            btnSell.transform.localPosition = new Vector3(105, 0.0f, -25.9f);
        }
        else
        {
            btnSell.transform.localPosition = new Vector3(0.0f, -103, -25.9f);
        }
        if(transform.position.y > 170)
        {
            btnUpgrade.transform.localPosition = new Vector3(-105.0f, 0.0f, -18.2f);
        }
        else
        {
            btnUpgrade.transform.localPosition = new Vector3(0.0f, 103, -18.2f);
        }
       
    }


    /// <summary>
    /// The panel is parked at x -1800 first, whether or not the upgrade is affordable. The payment
    /// subtracts the price truncated to int before Tower.UpgradeTower runs.
    /// </summary>
    public void Upgrade()
    {
        transform.position = new Vector3(-1800, 100, 0);
        if (priceUpgrade <= GamePlayManager.golds)
        {
            AudioController.Play("HeroUp");
            GamePlayManager.golds = GamePlayManager.golds - (int)priceUpgrade;
            target.GetComponent<Tower>().UpgradeTower();
        }
        else
        {
            AudioController.Play("ButtonCommon");
            
        }
        Invoke("HideShow", 0.2f);
    }


    void HideShow()
    {
        isShow = false;
    }

    /// <summary>
    /// Selling needs no check. It adds priceSell truncated to int and calls Tower.DestroyThis on
    /// target.
    /// </summary>
    public void Sell()
    {
        transform.position = new Vector3(-1800, 100, 0);
        AudioController.Play("HeroSell");

        GamePlayManager.golds = GamePlayManager.golds + (int)priceSell;
        target.GetComponent<Tower>().DestroyThis();
        Invoke("HideShow", 0.2f);

    }
}
