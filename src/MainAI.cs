/*
 * Opens the terms of service or privacy policy web page through Application.OpenURL when the
 * matching public method is called.
 */
using UnityEngine;

public class MainAI : MonoBehaviour
{
    // Use this for initialization
    public void Start()
    {
    }

    public void OnTermOfService()
    {
        Application.OpenURL("http://publisher.example/tos.html");
    }

    public void OnPrivacyPolicy()
    {

        Application.OpenURL("http://publisher.example/privacypolicy.html");
    }
	
}
