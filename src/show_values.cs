/*
 * Shows one stored value on a Text, chosen by type: coins, airstrikes, medic packs, grenades or
 * total stars. It refreshes on Awake, Start and OnEnable, and whenever main_menu_1 or
 * nec_selection calls show.
 */
using UnityEngine;
using UnityEngine.UI;

public class show_values : MonoBehaviour
{

    public value_type type;
    int coins_count;
    int medic;
    int airstrike;
    int grenade;
    public Text text;
    int total_str;
    void Awake()
    {
        show();
    }
    void Start()
    {
        show();
    }

    private void OnEnable()
    {
        show();
    }

    /// <summary>
    /// Missing count keys read as 0 through GetInt's default.
    /// </summary>
    public void show()
    {
        coins_count = PlayerPrefs.GetInt("total_coins");
        airstrike = PlayerPrefs.GetInt("air_strike_count");
        medic = PlayerPrefs.GetInt("medic_pack_count");
        grenade = PlayerPrefs.GetInt("grenade_count");
        if (type == value_type.coins)
        {
            coins_count = PlayerPrefs.GetInt("total_coins");
            text.text = coins_count.ToString();
        }
        else if( type == value_type.airstrike)
        {
            airstrike = PlayerPrefs.GetInt("air_strike_count");
            text.text = airstrike.ToString();
        }
        else if( type == value_type.medic)
        {
            medic = PlayerPrefs.GetInt("medic_pack_count");
            text.text = medic.ToString();
        }
        else if (type == value_type.grenade)
        {
            grenade = PlayerPrefs.GetInt("grenade_count");
            text.text = grenade.ToString();
        }
        else if (type == value_type.stars)
        {
            cal_stars();
            text.text = total_str.ToString();
        }
        else
        {
            Debug.Log("select your type");
        }
    }

	/// <summary>
	/// Adds up the star digits at indexes 1 to 30 of stars_value1, stars_value2 and stars_value3.
	/// For example, "0" followed by "3", "2" and then zeros gives 5 for that mission.
	/// </summary>
	public void cal_stars()
    {
        int total_in_mission = 30;
        int sum = 0;
        string arr = PlayerPrefs.GetString("stars_value1");
        for (int i = 1; i <= total_in_mission; i++)
        {
            // Each stored string must be at least 31 characters long; main_menu_1 seeds strings of
            // exactly that length.
            char c = arr[i];
            // char.GetNumericValue returns -1 for a non-digit, which lowers the sum by one.
            int num = (int)char.GetNumericValue(c);
            sum += num;
        }

        arr = PlayerPrefs.GetString("stars_value2");
        for (int i = 1; i <= total_in_mission; i++)
        {
            char c = arr[i];
            int num = (int)char.GetNumericValue(c);
            sum += num;
        }
        arr = PlayerPrefs.GetString("stars_value3");
        for (int i = 1; i <= total_in_mission; i++)
        {
            char c = arr[i];
            int num = (int)char.GetNumericValue(c);
            sum += num;
        }
        total_str = sum;
    }

    public enum value_type
    {
        coins,
        stars,
        medic,
        airstrike,
        grenade
    };
}
