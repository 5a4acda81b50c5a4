/*
 * Handles the login screen. A Facebook or guest choice, made by button or by F1 or F2, saves the
 * login type in PlayerPrefs, sets the ConnectionManager mode and loads the Loading scene.
 */
using UnityEngine;
using Parse;
using Facebook.Unity;

public class Login : MonoBehaviour
{

    public GameObject toastPrefab;

    void Awake()
    {

    }



    void CreateUser()
    {
    }

    public void FacebookClick()
    {
        PlayerPrefs.SetInt (Settings.LOGIN_TYPE_PREF_KEY, Settings.LOGIN_TYPE_FB);
        ConnectionManager.Instance.Mode = ConnectionManager.Modes.Facebook;
        Application.LoadLevel("Loading");

    }

    public void GuestClick()
    {
        PlayerPrefs.SetInt (Settings.LOGIN_TYPE_PREF_KEY, Settings.LOGIN_TYPE_GUEST);
        ConnectionManager.Instance.Mode = ConnectionManager.Modes.Guest;
        Application.LoadLevel("Loading");
    }

    void Update(){
        if (Input.GetKeyDown(KeyCode.F1))
        {
            FacebookClick();
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            GuestClick();
        }
        // On Android the Escape key is the back button, so pressing it here quits the app.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }

}
