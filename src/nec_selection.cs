/*
 * Coin-pack store panel. It fills the pack labels from inspector arrays and starts purchases by
 * sending messages to the tagged ads object, registering itself as the callback object. It also
 * returns to whichever panel opened it.
 */
using UnityEngine;
using UnityEngine.UI;
public class nec_selection : MonoBehaviour
{
    public GameObject adv_panel;
    public GameObject main_menu_panel;
    public int[] coins_count;
    public string[] buy_prices;
    public Text[] pack_coins_text_fields;
    public Text[] pack_price_text_fields;

    public static int pack_one_coins;
    /// <summary>
    /// Set through set_prev_panel by the opener; ok_pressed needs it to be set before it can
    /// reactivate that panel.
    /// </summary>
    GameObject prev_panel;
    GameObject ads_obj;
    public GameObject character_Selection;
    // Use this for initialization
    void Start()
    {
        assign_values();
        ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
    }
    private void Awake()
    {
        assign_values();
    }

    /// <summary>
    /// Refreshes the custom banner when one is found by tag, then shows the remembered panel and
    /// hides this one.
    /// </summary>
    public void ok_pressed()
    {
        if (GameObject.FindGameObjectWithTag("custom_banner") != null)
        {
            GameObject.FindGameObjectWithTag("custom_banner").SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        }
        prev_panel.SetActive(true);
        gameObject.SetActive(false);
    }

    void show_val()
    {
        show_values[] objs = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values script in objs)
        {
            script.show();
        }
    }

    /// <summary>
    /// Each call replaces the stored panel, so the last sender wins.
    /// </summary>
    public void set_prev_panel(GameObject setter_obj)
    {
        prev_panel = setter_obj;
    }

    /// <summary>
    /// Each pack button registers this object for the purchase callback first, then sends the
    /// matching "buy_cash_pack_N" message; nothing happens when no ads object is found.
    /// </summary>
    public void buy_coins_pack_one()
    {
        Debug.Log("pack one");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", gameObject);
            ads_obj.SendMessage("buy_cash_pack_1");
        }
    }
    public void buy_coins_pack_two()
    {
        Debug.Log("pack two");

        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", gameObject);
            ads_obj.SendMessage("buy_cash_pack_2");
        }
    }
    public void buy_coins_pack_three()
    {
        Debug.Log("pack three");

        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", gameObject);
            ads_obj.SendMessage("buy_cash_pack_3");
        }
    }
    public void buy_coins_pack_fourth()
    {
        Debug.Log("pack fourth");

        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", gameObject);
            ads_obj.SendMessage("buy_cash_pack_4");
        }
    }
    public void buy_coins_pack_fifth()
    {
        Debug.Log("pack fifth");

        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", gameObject);
            ads_obj.SendMessage("buy_cash_pack_5");
        }
    }

    /// <summary>
    /// Runs in both Awake and Start. The label arrays set the loop counts, so coins_count and
    /// buy_prices must be at least as long as their text arrays.
    /// </summary>
    public void assign_values()
    {
        for (int j = 0; j < pack_coins_text_fields.Length; j++)
        {
            pack_coins_text_fields[j].text = coins_count[j].ToString();
        }
        for (int i = 0; i < pack_price_text_fields.Length; i++)
        {
            pack_price_text_fields[i].text = buy_prices[i].ToString();

        }
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_values_of_coins");
        }
    }

    public void remove_ads()
    {
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("buy_remove_ads");
        }
    }

}
