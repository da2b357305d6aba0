/*
 * Backs an exit dialog. Yes quits the application, No destroys the dialog, and ShowMoreGame opens
 * the more-games page before destroying the dialog.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
    public void Yes()
    {
        Application.Quit();
        Debug.Log("Application.Quit ();");
    }
    public void No()
    {
        Destroy(this.gameObject);
    }
    public void ShowMoreGame()
    {
        MoreGameButton.OpenMoreGames(false,"Exit Game");
        Destroy(this.gameObject);
    }
}
