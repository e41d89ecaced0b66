// Stand-in for the ads and in-app billing object (tag "ads_obj"), an outside service that is not had
// here: it takes the messages the menu sends it, shows no ads, and answers every purchase unpaid: it
// says so and credits nothing.
using UnityEngine;

public class ads_stand_in : MonoBehaviour
{
    public void show_fb_custom_banner()
    {
    }

    /// <summary>
    /// The shop keeps the coin values its scene gives it.
    /// </summary>
    public void get_values_of_coins()
    {
    }

    /// <summary>
    /// No purchase succeeds, so no caller is told of one.
    /// </summary>
    public void get_callback_gameobject(GameObject caller)
    {
    }

    public void buy_remove_ads() => answer_unpaid("remove ads");
    public void buy_cash_pack_1() => answer_unpaid("cash pack 1");
    public void buy_cash_pack_2() => answer_unpaid("cash pack 2");
    public void buy_cash_pack_3() => answer_unpaid("cash pack 3");
    public void buy_cash_pack_4() => answer_unpaid("cash pack 4");
    public void buy_cash_pack_5() => answer_unpaid("cash pack 5");

    void answer_unpaid(string product)
    {
        Debug.Log(product + ": not paid, nothing credited");
    }
}
