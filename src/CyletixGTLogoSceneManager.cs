/*
 * Shows the logo, and once the logo reports it has opened, loads the title scene additively and
 * hands over to it. Two handlers on the same open-complete event share isCompleteTitle: one starts
 * the load and sets the flag when it ends, the other waits for the flag, then opens the patch UI
 * and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class CyletixGTLogoSceneManager : MonoBehaviour 
{
    [SerializeField]
    private LogoGUI uiLogo;

    private bool isCompleteTitle = false;

    void Awake()
    {
        // Each handler removes itself on its first call, so both run once.
        uiLogo.OnLogoOpenCompleteEvent += OnOpenLogo;
        uiLogo.OnLogoOpenCompleteEvent += OpenTitleScene;
        uiLogo.gameObject.SetActive(true);
    }

    void Start()
    {
    }

    void OnDestroy()
    {
    }

    private void OnOpenLogo()
    {
        uiLogo.OnLogoOpenCompleteEvent -= OnOpenLogo;

        // 타이틀을 로딩하기 시작한다.
        StartCoroutine(StartLoadAsynTitle());
    }

    IEnumerator StartLoadAsynTitle()
    {
        isCompleteTitle = false;

        AsyncOperation async = Application.LoadLevelAdditiveAsync("TitleScene");
        
        yield return async;

        isCompleteTitle = true;

        uiLogo.CloseLogo();
    }

    private void OpenTitleScene()
    {
        uiLogo.OnLogoOpenCompleteEvent -= OpenTitleScene;
        
        StartCoroutine(OpenTitleSceneCoroutin());
    }

    IEnumerator OpenTitleSceneCoroutin()
    {
        while(false == isCompleteTitle)
        {
            yield return null;
        }
        
        TitleSceneManager.instance.OpenPatchUI();
        
        UtilFunc.Destroy(gameObject);
    }
}
