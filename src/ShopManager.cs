/*
 * Runs a shop screen for either knives or fruits, switched by KnifeShop, stored in PlayerPrefs as
 * "knife"+i or "fruit"+i (1 means owned) plus a shared "diamond" balance. Start and each selection
 * first reset the slot labels through rechecknife or recheck, greying unowned slots 1 to 4 and
 * labelling owned ones "Select". selectFruit then buys or picks a slot, debits diamonds and writes
 * the choice to GameManager. Update copies the diamond balance to its label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    public bool KnifeShop;
    public Text diamondsavailable;
    public Image[] FruitImages;
    public Text[] Prices;
    public Sprite[] FruitSprites;
    public Sprite[] FruitGreySprites;
    /// <summary>
    /// Cost per slot index, read by selectFruit for the slot being bought.
    /// </summary>
    public int[] price;

    // Start is called before the first frame update
    void Start()
    {
        if (KnifeShop)
        {
            rechecknife();
        }
        else
        {
            recheck();
        }
    }

    private void rechecknife() {
        // Slot 0 is treated as owned without any PlayerPrefs check: its price badge is hidden and
        // it reads Select.
        Prices[0].transform.parent.gameObject.GetComponent<Image>().enabled = false;
        Prices[0].GetComponent<Text>().text = "Select";
        // Slots 1 to 4 are indexed, so each array needs at least five entries; an unset key reads
        // 0 and counts as unowned.
        for (int i = 1; i < 5; i++)
        {
            if (PlayerPrefs.GetInt("knife" + i) == 0)
            {
                FruitImages[i].sprite = FruitGreySprites[i];
            }
            else if (PlayerPrefs.GetInt("knife" + i) == 1)
            {
                Prices[i].transform.parent.gameObject.GetComponent<Image>().enabled = false;
                Prices[i].GetComponent<Text>().text = "Select";
            }
        }
    }

    private void recheck()
    {
        Prices[0].transform.parent.gameObject.GetComponent<Image>().enabled = false;
        Prices[0].GetComponent<Text>().text = "Select";
        for (int i = 1; i < 5; i++)
        {
            if (PlayerPrefs.GetInt("fruit" + i) == 0)
            {
                FruitImages[i].sprite = FruitGreySprites[i];
            }
            else
            {
                // Any nonzero value counts as owned here, while rechecknife acts only on exactly
                // 1.
                Prices[i].transform.parent.gameObject.GetComponent<Image>().enabled = false;
                Prices[i].GetComponent<Text>().text = "Select";
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        diamondsavailable.text = PlayerPrefs.GetInt("diamond") + "";
    }

    public void selectFruit(int fruitNumber)
    {
        if (KnifeShop)
        {
            // Resetting first turns an earlier "Selected" label back to "Select", so only the slot
            // picked now shows Selected.
            rechecknife();
            // Buying needs an unowned slot and enough diamonds, e.g. balance 120 and price 100
            // leaves 20; too few diamonds changes nothing.
            if (PlayerPrefs.GetInt("knife" + fruitNumber) == 0 && PlayerPrefs.GetInt("diamond") >= price[fruitNumber])
            {
                PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") - price[fruitNumber]);
                PlayerPrefs.SetInt("knife" + fruitNumber, 1);
                GameManager.selectedknife = fruitNumber;
                Prices[fruitNumber].transform.parent.gameObject.GetComponent<Image>().enabled = false;
                FruitImages[fruitNumber].sprite = FruitSprites[fruitNumber];
                Prices[fruitNumber].GetComponent<Text>().text = "Selected";
            }
            else if (PlayerPrefs.GetInt("knife" + fruitNumber) == 1)
            {
                // Already owned, so it is selected without charging.
                GameManager.selectedknife = fruitNumber;

                FruitImages[fruitNumber].sprite = FruitSprites[fruitNumber];
                Prices[fruitNumber].GetComponent<Text>().text = "Selected";
            }

        }
        else
        {
            recheck();
            if (PlayerPrefs.GetInt("fruit" + fruitNumber) == 0 && PlayerPrefs.GetInt("diamond") >= price[fruitNumber])
            {
                PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") - price[fruitNumber]);
                PlayerPrefs.SetInt("fruit" + fruitNumber, 1);
                GameManager.selectedfruit = fruitNumber;
                FruitImages[fruitNumber].sprite = FruitSprites[fruitNumber];
                Prices[fruitNumber].transform.parent.gameObject.GetComponent<Image>().enabled = false;
                Prices[fruitNumber].GetComponent<Text>().text = "Selected";
            }
            else if (PlayerPrefs.GetInt("fruit" + fruitNumber) == 1)
            {
                GameManager.selectedfruit = fruitNumber;

                FruitImages[fruitNumber].sprite = FruitSprites[fruitNumber];
                Prices[fruitNumber].GetComponent<Text>().text = "Selected";
            }
        }

        
    }
}
