/*
 * Drives the dimming overlay shown during tutorials. Each Show method activates an object and sets
 * either a sprite's alpha or the material's _Center, _Radius, _Shape and _Alpha values. Most of
 * them start a coroutine that animates these values and then sets IsCompleted, which callers can
 * poll. The sprite and material are looked up once and cached. While the skip-tutorial message box
 * is open, the hole and focus effects write zero alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TutorialFadeView : MonoBehaviour
{
    float shapelight;
    float radiussize;
    float alpha;


    Material mat;
    UISprite sprite;
    bool isEnabelRollBackSize;
    float restoreAlpha = 0f;


    Vector3 localBackupScale = Vector3.zero;

    MessageBoxGUISkipTutorial msgSkipBox;

    /// <summary>
    /// Cleared when a timed Show starts and set when its coroutine finishes; ShowFocusTargetButton
    /// and the UISprite overload of ShowTransparentView leave it unchanged.
    /// </summary>
    bool _IsCompleted = false;
    public bool IsCompleted
    {
        get { return _IsCompleted; }
    }

    /// <summary>
    /// Looks up the skip-tutorial window from GUIManager until one is found and caches it; true
    /// only while that window is open.
    /// </summary>
    bool isSkipMessageBox
    {
        get
        {
            if (msgSkipBox == null)
                msgSkipBox = GUIManager.instance.GetWindow(WindowType.MessageBoxGUISkipTutorial) as MessageBoxGUISkipTutorial;

            if (msgSkipBox != null && msgSkipBox.isOpened)
                return true;

            return false;
        }
    }

    public void ShowTransparentView(GameObject uiObj)
    {
        if (uiObj == null)
            return;

        // The first sprite found is kept, so a later call with a different object still changes
        // the cached sprite.
        if (sprite == null)
            sprite = uiObj.GetComponent<UISprite>();

        if (sprite != null)
        {
            sprite.alpha = 0.01f;
        }

        _IsCompleted = false;

        this.gameObject.SetActive(true);

        StartCoroutine(IETransparentShowNormalView());
    }

    IEnumerator IETransparentShowNormalView()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);

            break;
        }

        _IsCompleted = true;
    }

    public void ShowBlackScreenView(GameObject uiObj)
    {
        if (uiObj == null)
            return;

        if (sprite == null)
            sprite = uiObj.GetComponent<UISprite>();

        if (sprite != null)
        {
            sprite.alpha = 0.001f;
        }

        _IsCompleted = false;

        this.gameObject.SetActive(true);

        StartCoroutine(IEShowNormalView());
    }

    /// <summary>
    /// Raises alpha by a tenth of 0.5 every 0.02 seconds: from 0.001 it reads 0.051, 0.101 and so
    /// on, passes 0.5 at 0.501 on the tenth step and is clamped to 0.5, about 0.18 seconds in.
    /// </summary>
    IEnumerator IEShowNormalView()
    {
        float maxAlpha = 0.5f;
        float increaseAlpha = maxAlpha * 0.1f;

        while (true)
        {
            sprite.alpha += increaseAlpha;
            if (sprite.alpha >= maxAlpha)
            {
                sprite.alpha = Mathf.Clamp(sprite.alpha, 0f, maxAlpha);

                break;
            }

            yield return new WaitForSeconds(0.02f);
        }

        _IsCompleted = true;
    }

    public void ShowHoleView(GameObject uiObj)
    {
        if (uiObj == null)
            return;

        if (mat == null)
            mat = uiObj.renderer.material;

        // All three shader values restart at zero, with the hole centred on the quad and the
        // second centre placed outside the 0 to 1 range at (-1, -1).
        radiussize = shapelight = alpha = 0f;

        if (mat != null)
        {
            mat.SetVector("_Center", new Vector4(0.5f, 0.5f, 0f, 0f));
            mat.SetVector("_secCenter", new Vector4(-1f, -1f, 0f, 0f));
            mat.SetFloat("_Radius", radiussize);
            mat.SetFloat("_Shape", shapelight);
            mat.SetFloat("_Alpha", alpha);
        }

        _IsCompleted = false;

        this.gameObject.SetActive(true);

        StartCoroutine(IEShowHoleView());
    }

    /// <summary>
    /// Runs in two phases on a 0.02 second tick. Alpha climbs by 0.06 until it is held at 0.6 after
    /// about ten ticks. Then radius grows by 0.008 and shape by 1 per tick, so the loop ends when
    /// shape reaches 10, with radius at about 0.08.
    /// </summary>
    IEnumerator IEShowHoleView()
    {
        float radiusstep = 0.008f;
        float shpelightstep = 1f;
        float alphastep = 0.06f;
        bool isSizeController = false;

        while (true)
        {
            if (!isSizeController)
                alpha += alphastep;

            if (alpha >= 0.6f)
            {
                isSizeController = true;
                alpha = 0.6f;
            }

            if (isSizeController)
            {
                radiussize += radiusstep;
                shapelight += shpelightstep;
            }

            mat.SetVector("_Center", new Vector4(0.5f, 0.5f, 0f, 0f));
            mat.SetVector("_secCenter", new Vector4(-1f, -1f, 0f, 0f));
            mat.SetFloat("_Radius", radiussize);
            mat.SetFloat("_Shape", shapelight);

            if (isSkipMessageBox)
                mat.SetFloat("_Alpha", 0f);
            else
                mat.SetFloat("_Alpha", alpha);

            if (shapelight >= 10f)
            {
                break;
            }

            yield return new WaitForSeconds(0.02f);
        }

        _IsCompleted = true;
    }

    /// <summary>
    /// Unlike the GameObject overload, this neither caches the sprite nor starts a timer.
    /// </summary>
    public void ShowTransparentView(UISprite uisprite)
    {
        if (uisprite == null)
            return;

        uisprite.alpha = 0.01f;

        uisprite.gameObject.SetActive(true);
    }

    /// <summary>
    /// 타겟이 되는 해당 버튼 색깍 유지시킨체 화면이 일정 비율로 서서히 흑색으로 변하는 기능
    /// 뷰포트(view port) 이 기능은 스마트 폰의 크기에 따라 그 뷰 포트의 각 좌표 값의 위치와는 틀린다
    /// 그래서 viewport가 타켓 버튼 오브젝트의 위치 의 좌표를 픽셀로 변환 후 
    /// 다시 Viewport의 좌표 0,0(왼쪽하단) 에서 1.0,1.0(오른족 하단)으로 변환해서
    /// 전대화 전체의 뷰를 맞츠는 방법을 이용한다
    /// </summary>
    public void ShowFocusTargetButton(GameObject go)
    {
        if (go != null)
        {

            if (!GUIManager.instance.gameObject.activeSelf)
            {
                return;
            }

            this.gameObject.SetActive(true);
            StartCoroutine(IEShowFocusTargetButton(go));
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }


    
    IEnumerator IEShowFocusTargetButton(GameObject go)
    {
        UIStretch uiStretch = gameObject.GetComponent<UIStretch>();
        // Waits one frame while UIStretch is enabled, so the local scale read below reflects any
        // resize it makes.
        if (uiStretch.enabled)
        {
            yield return null;
        }

        if (isEnabelRollBackSize)
        {
            transform.localScale = localBackupScale;
        }

        // When the width-to-height ratio is below 1.35, the overlay's scale is divided by the
        // ratio before mapping.
        float ratio = GUIManager.instance.uiWidth / GUIManager.instance.uiHeight;

        Vector3 pos;
        pos = GUIManager.uiCamera.camera.WorldToViewportPoint(go.transform.position);

        float uiScreenWidth = GUIManager.instance.uiTutoWidth;
        float uiScreenHeight = GUIManager.instance.uiTutoHeight;
        if (ratio < 1.35f)
        {
            float fadeScreenWidth = this.transform.localScale.x / ratio; 
            float fadeScreenHeight = this.transform.localScale.y / ratio; 

            float abXpos = uiScreenWidth * pos.x;
            float abYpos = uiScreenHeight * pos.y;

            // Maps the viewport point into the overlay's 0 to 1 space with both centred: for
            // overlay width 1200, UI width 960 and viewport x 0.5, x stays (600 - 480 + 480) /
            // 1200 = 0.5, while viewport x 0 gives 120 / 1200 = 0.1.
            pos.x = (fadeScreenWidth * 0.5f - uiScreenWidth * 0.5f + abXpos) / fadeScreenWidth;
            pos.y = (fadeScreenHeight * 0.5f - uiScreenHeight * 0.5f + abYpos) / fadeScreenHeight;
        }
        else
        {
            float fadeScreenWidth = this.transform.localScale.x; 
            float fadeScreenHeight = this.transform.localScale.y;

            float abXpos = uiScreenWidth * pos.x;
            float abYpos = uiScreenHeight * pos.y;

            pos.x = (fadeScreenWidth * 0.5f - uiScreenWidth * 0.5f + abXpos) / fadeScreenWidth;
            pos.y = (fadeScreenHeight * 0.5f - uiScreenHeight * 0.5f + abYpos) / fadeScreenHeight;
        }


        if (mat == null)
            mat = this.gameObject.renderer.material;

        if (mat != null)
        {
            // GetSetposition returns its input, so the centre is the mapped point; radius 0.1 and
            // shape 6 are the same for every focus target.
            pos = GetSetposition(pos, go);
            mat.SetVector("_Center", new Vector4(pos.x, pos.y, 0f, 0f));
            mat.SetFloat("_Radius", 0.1f);
            mat.SetFloat("_Shape", 6f);

            if (isSkipMessageBox)
                mat.SetFloat("_Alpha", 0f);
            else
                mat.SetFloat("_Alpha", 0.5f);

        }

        yield return new WaitForSeconds(0.08f);
        this.gameObject.SetActive(true);

    }

    /// <summary>
    /// Hiding saves the current _Alpha and writes zero, and showing writes the saved value back.
    /// Two hides in a row save zero, so calls should alternate.
    /// </summary>
    public void SetHideUseAlpha(bool isHide)
    {
        if (mat == null)
            mat = this.gameObject.renderer.material;

        if (mat == null)
            return;


        if (isHide)
        {
            restoreAlpha = mat.GetFloat("_Alpha");          
            mat.SetFloat("_Alpha", 0f);
        }
        else
        {
            mat.SetFloat("_Alpha", restoreAlpha);
        }
    }

    Vector3 GetSetposition(Vector2 orgpos, GameObject go)
    {
        return orgpos;
    }   
}
