/*
 * Starting one second after Start, shows a countdown from 10 once per second, then activates the
 * web view object and stops repeating.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopSceneManager : MonoBehaviour {

    public GameObject webview;
    public Text countDownText;

    int countDown = 10;

    void Start ()
    {
        InvokeRepeating ("Show" , 1 , 1);
    }

    void Show() 
    {
        countDown --;
        countDownText.text = "Show web view in " + countDown + "s";
        if (countDown <= 0) {
            webview.SetActive (true);
            CancelInvoke ();
        }
    }

}
