/*
 * Each time the mission selector is enabled, it shows the first two missions as locked or unlocked
 * based on how many levels are unlocked, and plays the click sound.
 */
using UnityEngine;

public class mission_sel_locking : MonoBehaviour 
{
    int levels_unlocked = 1;
    public static int levels_in_mission = 20;
    public GameObject[] mission_locked;
    public GameObject[] mission_unlocked;

    void OnEnable()
    {
        levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");

        // Integer division with 20 levels per mission: 1 unlocked gives 0, so only mission 0
        // opens, while 25 gives 1 and opens both.
        int mission_to_be_unlocked = levels_unlocked / levels_in_mission;

        // Only the first two entries of each array are used, so both arrays need at least two
        // elements.
        for( int i = 0; i < 2 ; i++)
        {
            if( i <= mission_to_be_unlocked )
            {
                mission_unlocked[i].SetActive(true);
                mission_locked[i].SetActive(false);
            }
            else
            {
                mission_unlocked[i].SetActive(false);
                mission_locked[i].SetActive(true);
            }

        }
        Camera.main.SendMessage("Click");
    }
}
