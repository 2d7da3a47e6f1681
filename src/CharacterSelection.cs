/*
 * Logs a scene event, shows Loading when ShowInterstitial returns true, and loads the scene whose
 * name matches the clicked button object.
 */
using UnityEngine;

public class CharacterSelection : MonoBehaviour
{
	#region Public Variables
	public GameObject Loading;
	#endregion

    // Use this for initialization
    void Start ()
    {
		DMAD.Instance.LogEvent("Scene_3");
		if(DMAD.Instance.ShowInterstitial("3")){
			Loading.SetActive(true);
		}
    }

    public void onButtonClick(GameObject Level)
    {
        Application.LoadLevel(Level.name);
    }
}
