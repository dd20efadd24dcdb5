/*
 * Each frame this re-reads the saved failure count from PlayerPrefs into the static deaths field,
 * and shows it only while PlayerBehaviour.inGame is false.
 */
using UnityEngine;

public class deathcount : MonoBehaviour {

    public static int deaths;
    public int deathdebug;
    void Start() { 

        guiText.text = System.String.Empty;
        
        // Scales the font size set in the editor to the screen width against a 1280-pixel base, so
        // size 40 at 640 pixels wide becomes 20.
        guiText.fontSize = Screen.width * guiText.fontSize / 1280;

        if (!PlayerPrefs.HasKey("deathcount"))
        {
            PlayerPrefs.SetInt("deathcount", 0);
        }
    }

	void Update () {
        deaths = PlayerPrefs.GetInt("deathcount");
        if (Application.isEditor)
        {
            deathdebug = deaths;
        }
        if (PlayerBehaviour.inGame == false)
        {
            
                // Only a count of exactly one uses the singular "time".
                if (deaths == 1)
                {
                    guiText.text = "you failed " + deaths + " time";
                }
                else
                {
                    guiText.text = "you failed " + deaths + " times";
                }
            
        }
        else
        {
            guiText.text = System.String.Empty;
        }
	}
}
