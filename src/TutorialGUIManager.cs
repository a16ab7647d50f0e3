/*
 * Lazily creates and caches the tutorial's overlay widgets (fade screens, marks, arrows, dialogue
 * labels, buttons) the first time each property is read, and places each one through SetTransform.
 * Every getter except the skip button registers its object in guiObjects. The close and remove
 * methods walk guiObjects to hide or destroy widgets, and single widgets are found by a substring
 * match on the GameObject name that SetTransform gave them. Once Unity destroys a cached object,
 * its field compares equal to null, so the next read of the property builds a new one.
 */
using UnityEngine;


public class TutorialGUIManager : MonoBehaviour
{
    /// <summary>
    /// Backing caches for the lazy getters below. Each stays null until its property is first read
    /// successfully.
    /// </summary>
    private UISprite _fadeScreenSprite;
    private GameObject _fadeHoleDarkObj;
    private UISprite _circleButtonSprite;
    private UILabel _explainText;
    private UILabel _miniDialogue;

    private Transform _arrowNormalGui;
    private Transform _arrowTileGui;
    private Transform _showMessgeBox;
    private Transform _autoGridBox;
    [HideInInspector] public Transform _touchFinger;
    private TutorialKeepProcessButton _tutorialProcessEventButton;
    private TutorialSkipButton _tutorialUISkipButton;
    [HideInInspector] public Transform _destinationMark;

    /// <summary>
    /// Registry of created widgets. The hide and remove methods act only on what is listed here,
    /// and it is also the only place names are matched against TutorialGUIRes values.
    /// </summary>
    BetterList<GameObject> guiObjects = new BetterList<GameObject>();

    /// <summary>
    /// Builds a full-screen black sprite at alpha 0.01, so it is nearly invisible until a caller
    /// raises alpha. Its 3000x3000 scale covers the screen, and it starts inactive.
    /// </summary>
    public UISprite fadeScreenSprite
    {
        get
        {
            if (_fadeScreenSprite == null)
            {
                var obj = ResourceManager.CreateGUIPrefab(TutorialGUIRes.FadeScreenTrans);
                // On a failed creation nothing is cached, so the next read tries to create the
                // prefab again.
                if (obj == null) return null;
                _fadeScreenSprite = obj.GetComponent<UISprite>();
                _fadeScreenSprite.color = Color.black;
                _fadeScreenSprite.alpha = 0.01f;

                // The object is named after FadeScreen, not FadeScreenTrans. Matching by
                // FadeScreen finds it, but FadeScreenTrans would not, because "FadeScreen" does
                // not contain "FadeScreenTrans".
                SetTransform(TutorialGUIRes.FadeScreen.ToString(), obj.transform, this.transform, Vector3.zero, new Vector3(3000f, 3000f, 1f), false, true);
            }

            return _fadeScreenSprite;
        }
    }

    public GameObject fadeHoleDarkObj
    {
        get
        {
            if (_fadeHoleDarkObj == null)
            {
                GameObject obj = ResourceManager.CreateGUIPrefab(TutorialGUIRes.HoleFadeView);
                if (obj == null) return null;
                _fadeHoleDarkObj = obj;

                SetTransform(TutorialGUIRes.HoleFadeView.ToString(), obj.transform, this.transform, Vector3.zero, new Vector3(3000f, 3000f, 1f), false, true);
            }

            return _fadeHoleDarkObj;
        }
    }

    /// <summary>
    /// The sprite on the first child is cached for its colour and fill, but the property returns
    /// that child's parent, the prefab root. fillAmount starts at 0, so the circle is drawn empty
    /// until a caller fills it.
    /// </summary>
    public Transform circleButtonTrans
    {
        get
        {
            if (_circleButtonSprite == null)
            {
                var obj = ResourceManager.CreateGUIPrefab(TutorialGUIRes.MarkCircle);
                if (obj == null) return null;
                var sprite = obj.transform.GetChild(0);
                _circleButtonSprite = sprite.GetComponent<UISprite>();
                _circleButtonSprite.color = Color.white;
                _circleButtonSprite.fillAmount = 0f;
                SetTransform(TutorialGUIRes.MarkCircle.ToString(), obj.transform, this.transform, Vector3.zero, Vector3.one, false, true);
            }


            return _circleButtonSprite.transform.parent;
        }
    }

    public UILabel explainText
    {
        get
        {
            if (_explainText == null)
            {
                GameObject obj = ResourceManager.CreateGUIPrefab(TutorialGUIRes.UIExplainText);
                if (obj == null) return null;
                _explainText = obj.GetComponent<UILabel>();
                _explainText.text = string.Empty;
                _explainText.color = Color.white;
                // Unlike most widgets, this one is created active, and its registered name is
                // ExplainContent rather than the prefab's UIExplainText.
                SetTransform(TutorialGUIRes.ExplainContent.ToString(), obj.transform, this.transform, Vector3.zero, Vector3.one, true, true);
            }

            return _explainText;
        }
    }

    /// <summary>
    /// On first read, builds the small dialogue box, sets its two portrait icons and then hides the
    /// whole box, so callers must activate it. Every later read clears the label text before
    /// returning it.
    /// </summary>
    public UILabel miniDialogue
    {
        get
        {
            if (_miniDialogue == null)
            {
                var obj = ResourceManager.CreateGUIPrefab(TutorialGUIRes.MiniDialogue);
                if (obj == null) return null;

                var miniTalk = obj.transform;
                // Only x and y are reset, and the prefab's own z is kept: with a localPosition.z
                // of 5, localPos ends as (0, 0, 5).
                var localPos = Vector3.zero;
                localPos.z = miniTalk.localPosition.z;

                SetTransform(TutorialGUIRes.MiniDialogue.ToString(), miniTalk, this.transform, localPos, Vector3.one, true, true);

                var ownTrans = miniTalk.FindChild("InputText");
                if (ownTrans != null)
                    _miniDialogue = ownTrans.GetComponent<UILabel>();

                // The NextMark arrow under the label is switched off.
                ownTrans = ownTrans.FindChild("Sprite/NextMark");
                if (ownTrans != null)
                    ownTrans.gameObject.SetActive(false);

                ownTrans = miniTalk.FindChild("BackGround");
                var listImageTrans = ownTrans.FindChild("Coocoo");
                var listImage = listImageTrans.GetComponent<UISprite>();

                // The left portrait always uses this fixed creature icon, while the right one uses
                // the current lord's icon from LordUserManager.
                var iconName = "Icon_CoocooRed_Mon01";
                listImage.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.MonsterIcon, iconName);
                listImage.spriteName = iconName;
                listImageTrans = null;

                listImageTrans = ownTrans.FindChild("Lord");
                listImage = listImageTrans.GetComponent<UISprite>();
                iconName = LordUserManager.instance.lordData.iconName;
                listImage.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
                listImage.spriteName = iconName;
                listImageTrans = null;

                _miniDialogue.text = string.Empty;

                // SetTransform activated the box, and this deactivates it again after setup.
                obj.SetActive(false);
            }
            else
                _miniDialogue.text = string.Empty;


            return _miniDialogue;
        }
    }

    public Transform arrowNormalGui
    {
        get
        {
            if (_arrowNormalGui == null)
            {
                var obj = ResourceManager.CreateGUIPrefab(TutorialGUIRes.ArrowNormalGui);
                if (obj == null) return null;
                _arrowNormalGui = obj.transform;
                SetTransform(TutorialGUIRes.ArrowNormal.ToString(), obj.transform, this.transform, Vector3.zero, Vector3.one, false, true);
            }


            return _arrowNormalGui;
        }
    }

    /// <summary>
    /// Loaded from an asset bundle and instantiated directly instead of through CreateGUIPrefab,
    /// with shaders restored on the new instance. It is scaled to 0.8 on x and y.
    /// </summary>
    public Transform arrowTileGui
    {
        get
        {


            if (_arrowTileGui == null)
            {
                GameObject obj = null;
                string path = ResourceManager.GetAssetBundlePath("/Resources/Map/Component/Mark", "TutorialArrowAniSprite", false);
                obj = ResourceManager.LoadPrefabFromAssetBundle(path, "TutorialArrowAniSprite", true, false);
                obj = Instantiate(obj) as GameObject;
                ResourceManager.RestoreShader(obj);
                if (obj == null) return null;
                _arrowTileGui = obj.transform;

                SetTransform(TutorialGUIRes.ArrowAniSprite.ToString(), obj.transform, this.transform, Vector3.zero, new Vector3(0.8f, 0.8f, 1f), false, true);
            }


            return _arrowTileGui;
        }
    }

    /// <summary>
    /// A no-touch warning placed 270 units above centre, with text taken from the string table
    /// entry NotouchOutOfRegion.
    /// </summary>
    public Transform showMessgeBox
    {
        get
        {
            if (_showMessgeBox == null)
            {
                GameObject obj = ResourceManager.CreateGUIPrefab(TutorialGUIRes.ShowMessageBoxGui);
                if (obj == null) return null;
                var ownTrans = obj.transform.FindChild("Label");
                var label = ownTrans.GetComponent<UILabel>();
                label.text = StringTableManager.GetString(ClientMessage.NotouchOutOfRegion);

                _showMessgeBox = obj.transform;
                SetTransform(TutorialGUIRes.NoTouchMessage.ToString(), obj.transform, this.transform, new Vector3(0f, 270f, 0f), Vector3.one, false, true);
            }


            return _showMessgeBox;
        }
    }

    public Transform autoGridBox
    {
        get
        {
            if (_autoGridBox == null)
            {
                GameObject obj = ResourceManager.CreateGUIPrefab(TutorialGUIRes.AutoGridBoxGui);
                if (obj == null) return null;
                _autoGridBox = obj.transform;
                SetTransform(TutorialGUIRes.AutoGridBox.ToString(), obj.transform, this.transform, Vector3.zero, Vector3.one, false, true);
            }

            return _autoGridBox;
        }
    }

    public Transform touchFinger
    {
        get
        {
            if (_touchFinger == null)
            {
                GameObject obj = null;
                string path = ResourceManager.GetAssetBundlePath("/Resources/Map/Component/Mark", "TutorialTargetPoint", false);
                obj = ResourceManager.LoadPrefabFromAssetBundle(path, "TutorialTargetPoint", true, false);
                obj = Instantiate(obj) as GameObject;
                ResourceManager.RestoreShader(obj);
                if (obj == null) return null;
                _touchFinger = obj.transform;

                SetTransform(TutorialGUIRes.FingerMark.ToString(), obj.transform, this.transform, Vector3.zero, Vector3.one, false, true);
            }

            return _touchFinger;
        }
    }

    /// <summary>
    /// Instantiated from the prefab held by the WidgetGUIPrefabs window and pushed to z -2000 under
    /// this manager.
    /// </summary>
    public TutorialKeepProcessButton tutorialProcessEventButton
    {
        get
        {
            if (_tutorialProcessEventButton == null)
            {
                var widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
                _tutorialProcessEventButton = Instantiate(widgetPrefabs.tutorialKeepProcessButton) as TutorialKeepProcessButton;
                SetTransform(TutorialGUIRes.TutorialKeepButton.ToString(), _tutorialProcessEventButton.transform, this.transform, new Vector3(0f, 0f, -2000f), Vector3.one, false, true);
            }


            return _tutorialProcessEventButton;
        }
    }

    /// <summary>
    /// The skip button is parented to the GUI manager's uiAnchor, starts active and is not
    /// registered. For that reason RemoveGUIObject and the close methods never touch it, and it is
    /// handled only through the skip-button methods below.
    /// </summary>
    public TutorialSkipButton tutorialUISkipButton
    {
        get
        {
            if (_tutorialUISkipButton == null)
            {
                var widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
                _tutorialUISkipButton = Instantiate(widgetPrefabs.tutorialSkipPrefab) as TutorialSkipButton;
                SetTransform(TutorialGUIRes.TutorialSkipButton.ToString(), _tutorialUISkipButton.transform, GUIManager.instance.uiAnchor.transform, Vector3.zero, Vector3.one, true, false);
            }


            return _tutorialUISkipButton;
        }
    }

    /// <summary>
    /// Asset-bundle mark instantiated like arrowTileGui, at a uniform scale of 0.75.
    /// </summary>
    public Transform destinationMark
    {
        get
        {
            if (_destinationMark == null)
            {
                GameObject obj = null;
                string path = ResourceManager.GetAssetBundlePath("/Resources/Map/Component/Mark", "TutorialDestinationMark", false);
                obj = ResourceManager.LoadPrefabFromAssetBundle(path, "TutorialDestinationMark", true, false);
                obj = Instantiate(obj) as GameObject;
                ResourceManager.RestoreShader(obj);
                if (obj == null) return null;
                _destinationMark = obj.transform;

                SetTransform(TutorialGUIRes.DestinationMark.ToString(), obj.transform, this.transform, Vector3.zero, new Vector3(0.75f, 0.75f, 0.75f), false, true);
            }

            return _destinationMark;
        }
    }

    /// <summary>
    /// Not cached and not registered: every read calls LoadGUIPrefab again and hands the result to
    /// the caller.
    /// </summary>
    public GameObject pfResDirectDestMarkObj
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(TutorialGUIRes.DirectDestinationMark);
        }
    }

    void Awake()
    {

    }

    void Start()
    {

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Only the list is released here. Widgets parented under this transform go with it when Unity
    /// destroys the children, but the skip button lives under uiAnchor.
    /// </summary>
    void OnDestroy()
    {
        if (guiObjects != null)
        {
            guiObjects.Release();
            guiObjects = null;
        }
    }

    /// <summary>
    /// The parent is set before the local values, so scale and position end up relative to the new
    /// parent. The name given here is what RemoveGUIObject and CloseSelectTutorialGui match
    /// against.
    /// </summary>
    void SetTransform(string ownName, Transform ownTrans, Transform parentTrans, Vector3 localPos, Vector3 localScale, bool isActive, bool isRegiterList)
    {
        ownTrans.parent = parentTrans;
        ownTrans.localScale = localScale;
        ownTrans.localPosition = localPos;
        ownTrans.gameObject.name = ownName;

        ownTrans.gameObject.SetActive(isActive);

        if (isRegiterList == true)
            guiObjects.Add(ownTrans.gameObject);
    }

    /// <summary>
    /// Creates a one-off message each call. It is not registered in guiObjects, so the remove and
    /// close methods leave it alone. Null or empty text falls back to the default string.
    /// </summary>
    public void ShowSystemMessage(string data)
    {
        var obj = ResourceManager.CreateGUIPrefab(TutorialGUIRes.TutorialSystemMessage);
        if (obj == null) return;

        obj.transform.parent = this.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        if (string.IsNullOrEmpty(data))
            data = "Tutorial Complete";

        var sysMsg = obj.GetComponent<TutorialSystemMessage>();
        sysMsg.ShowSystemMessage(data);
    }

    /// <summary>
    /// Destroys every registered widget at once and empties the list. The cached fields then
    /// compare equal to null, so each getter rebuilds its widget on next access.
    /// </summary>
    public void RemoveGUIObject()
    {
        if (guiObjects == null) return;

        for (int i = 0; i < guiObjects.size; i++)
        {
            if (guiObjects[i] == null) continue;

            DestroyImmediate(guiObjects[i]);
            guiObjects[i] = null;
        }
        guiObjects.Clear();
    }

    /// <summary>
    /// Removes and destroys only the first registered object whose name contains the enum name,
    /// then stops. Later matches stay in the list.
    /// </summary>
    public void RemoveGUIObject(TutorialGUIRes guires)
    {
        for (int i = 0; i < guiObjects.size; i++)
        {
            if (guiObjects[i] == null) continue;
            if (guiObjects[i].name.Contains(guires.ToString()) == false)
                continue;

            GameObject destObj = guiObjects[i];
            guiObjects.RemoveAt(i);
            DestroyImmediate(destObj);
            return;
        }
    }

    /// <summary>
    /// True once the skip button has been created and has not yet been destroyed.
    /// </summary>
    public bool IsEnableSkipButton()
    {
        if (_tutorialUISkipButton != null)
            return true;

        return false;
    }

    public void CloseTutorialSkipButton()
    {
        if (_tutorialUISkipButton != null)
            _tutorialUISkipButton.CloseWindow();
    }

    public void HideTutorialSkipButton()
    {
        if (_tutorialUISkipButton != null)
            _tutorialUISkipButton.HideOutOfView();
    }

    public void DestroyTutorialSkipButton()
    {
        if (_tutorialUISkipButton != null)
            _tutorialUISkipButton.DestroyObjects();
    }

    public void CloseAllTutorialGUI()
    {
        if (guiObjects == null) return;

        for (int i = 0; i < guiObjects.size; i++)
        {
            if (guiObjects[i] != null)
            {
                guiObjects[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// The enum's zero value means "all" and hides every registered widget. Any other value hides
    /// only the first name match, leaving it alive and registered.
    /// </summary>
    public void CloseSelectTutorialGui(TutorialGUIRes guires)
    {

        if (guires == default(TutorialGUIRes))
        {
            CloseAllTutorialGUI();
            return;
        }

        for (int i = 0; i < guiObjects.size; i++)
        {
            if (guiObjects[i] == null) continue;

            if (guiObjects[i].name.Contains(guires.ToString()) == true)
            {
                guiObjects[i].SetActive(false);
                return;
            }

        }

    }

    /// <summary>
    /// Resets the events of any TutorialEventButton, hides each widget and then destroys them all
    /// through RemoveGUIObject, so cached widgets are rebuilt on next access.
    /// </summary>
    public void CloseAllGUIWithResetButtonEvent()
    {
        if (guiObjects == null) return;

        for (int i = 0; i < guiObjects.size; i++)
        {
            if (guiObjects[i] != null)
            {
                var button = guiObjects[i].GetComponent<TutorialEventButton>();
                if (button != null)
                    button.ResetButtonEvent();

                guiObjects[i].SetActive(false);
            }
        }

        RemoveGUIObject();
    }
}
