using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one entry from texts at random once on start.
/// </summary>
public class show_random_texts : MonoBehaviour {

    public string[] texts;
    Text my_text;
    int random_number;
    // Use this for initialization
    void Start () {
        // Needs a Text component on the same object; without one my_text stays null when assigned
        // below.
        if (this.gameObject.GetComponent<Text>() != null)
        {
            my_text = this.gameObject.GetComponent<Text>();
        }
        // The upper bound is exclusive, so every index from 0 to Length - 1 can be picked; texts
        // must not be empty.
        random_number = Random.Range(0, texts.Length);
        my_text.text = texts[random_number];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
