/*
 * Enables shop button i when Save.coins reaches Save.carPrice[i]; otherwise greys it out and shows
 * the price. Buttons, prices and carPrice are matched by index. A rewarded ad adds one coin and
 * reruns the check.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopScript : MonoBehaviour
{
    public Button[] buttons;
    public Sprite disableSprite;
    public Sprite enabledSprite;
    public GameObject shop;
    public Text coinText;
    public GameObject[] prices;
    public Button rewardBtn;

    void Start()
    {
        // With 5 coins and a price of 10 the button is disabled and shows 10; at exactly 10 coins
        // it is enabled.
        for (int i = 0; i <= buttons.Length - 1; i++)
        {
            if (Save.coins < Save.carPrice[i])
            {
                setDissable(buttons[i], prices[i], i);
            }
            else
            {
                setEnable(buttons[i], prices[i], i);
            }
        }
    }

    public void OnEnable(){
        coinText.text = Save.coins.ToString();
        rewardBtn.gameObject.SetActive(true);
    }

    public void setDissable(Button btn, GameObject price, int i)
    {
        btn.GetComponent<Image>().sprite = disableSprite;
        price.SetActive(true);
        price.GetComponentInChildren<Text>().text = Save.carPrice[i].ToString();
        btn.gameObject.GetComponent<Button>().interactable = false;
    }

    public void setEnable(Button btn, GameObject price, int i)
    {
        btn.GetComponent<Image>().sprite = enabledSprite;
        price.SetActive(false);
        btn.gameObject.GetComponent<Button>().interactable = true;
    }

    public void backBtn(){
        shop.SetActive(false);
    }

    /// <summary>
    /// The coin is added right after the ad request. The reward button stays hidden until OnEnable
    /// runs again.
    /// </summary>
    public void AdReward() {
        AdmobScript.ShowReward(AdmobScript.rewardBasedVideo);
        Save.coins += 1;
        Start();
        coinText.text = Save.coins.ToString();
        rewardBtn.gameObject.SetActive(false);
    }



}
