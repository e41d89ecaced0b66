/*
 * Shows one panel from games_panels each time the object is enabled, moving round-robin through
 * the array.
 */
using UnityEngine;

public class more_games : MonoBehaviour
{
    public GameObject[] games_panels;
    /// <summary>
    /// Static, so the position carries over between enables and between instances; with three
    /// panels, enables show 0, 1, 2, 0.
    /// </summary>
    static int counter = 0;
    // Use this for initialization
    void Start()
    {
        // OnEnable already shows the first appearance's panel.
    }
    private void Update()
    {
    }

    void OnEnable()
    {
        // The wrap check comes before indexing, so a shorter array on a later instance does not
        // read past its end.
        if (counter >= games_panels.Length)
        {
            counter = 0;
        }
        disbable_all_games_panels();
        games_panels[counter].SetActive(true);
        counter++;
    }

    public void disbable_all_games_panels()
    {
        for (int i = 0; i < games_panels.Length; i++)
        {
            games_panels[i].SetActive(false);
        }
    }
}
