/*
 * Shows the logo, plays the logo voice, waits 0.8 seconds, then loads the next scene in build
 * order and hides the logo.
 */
using UnityEngine;
using System.Collections;

public class CyletixLogoSceneManager : MonoBehaviour
{
    [SerializeField]
    private GameObject uiCyletix;

    void Start()
    {
        StartCoroutine(DirectLogo());
    }

    IEnumerator DirectLogo()
    {
        uiCyletix.transform.parent.gameObject.SetActive(true);
        uiCyletix.SetActive(true);
        // Unity needs an AudioListener for the logo voice to be heard.
        gameObject.AddComponent<AudioListener>();

        JPVoiceTableManager.PlayLogoVoice(JPVoiceTableManager.LogoVoiceType.Logo);

        yield return new WaitForSeconds(0.8f);

        Application.LoadLevel(Application.loadedLevel + 1);

        uiCyletix.SetActive(false);
    }
}
