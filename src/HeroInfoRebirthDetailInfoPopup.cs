/*
 * Hosts the rebirth 3D window and the rebirth stat popup and wires their events together.
 * UpdateDisplay fills and opens the 3D window, closes the stat popup, and activates this object.
 * The 3D window's info button opens the stat popup for the chosen stage. Closing the stat popup
 * shows the models again, and closing the 3D window deactivates this object, whose OnDisable
 * closes both windows.
 */
using UnityEngine;

public class HeroInfoRebirthDetailInfoPopup : MonoBehaviour {

    [SerializeField]
    private HeroInfoRebirthAllCreatures3D ui3DPopup = null;

    [SerializeField]
    private HeroInfoRebirthStatPopup uiRebirthStatPopup = null;

    InventoryCreatureData invenCreatureData;

	// Use this for initialization
	void Awake () {
        ui3DPopup.OnCloseEvent += OnCloseButtonPressed;
        ui3DPopup.OnCreatureClickEvent += OnClickCreature;

        uiRebirthStatPopup.OnCloseEvent += OnCloseButtonRebirthStatPopup;
	}
	
    void OnEnable()
    {

    }

    void OnDisable()
    {
        ui3DPopup.CloseWindow();
        uiRebirthStatPopup.CloseWindow();
    }

    void Start()
    {

    }

    void OnDestroy()
    {
        if (ui3DPopup != null)
        {
            ui3DPopup.OnCloseEvent -= OnCloseButtonPressed;
            ui3DPopup.OnCreatureClickEvent -= OnClickCreature;
            ui3DPopup.CloseWindow();
        }

        if( uiRebirthStatPopup != null)
        {
            uiRebirthStatPopup.OnCloseEvent -= OnCloseButtonRebirthStatPopup;
            uiRebirthStatPopup.CloseWindow();
        }
    }

    public void UpdateDisplay( InventoryCreatureData invenData)
    {
        ui3DPopup.UpdateDisplay(invenData);
        ui3DPopup.OpenWindow();

        uiRebirthStatPopup.CloseWindow();

        this.gameObject.SetActive(true);
    }

    void OnCloseButtonPressed()
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Clears the stat popup before deactivating; deactivation then triggers OnDisable, which
        // closes both windows.
        uiRebirthStatPopup.Destory();
        this.gameObject.SetActive(false);
    }

    void OnCloseButtonRebirthStatPopup()
    {
        ui3DPopup.ShowCreature(true);
    }

    /// <summary>
    /// rebirthCount is the stage index (0 to 4) chosen in the 3D window.
    /// </summary>
    void OnClickCreature(InventoryCreatureData targetCreature, int rebirthCreaturenID, int rebirthCount)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        uiRebirthStatPopup.UpdateDisplay(targetCreature, rebirthCreaturenID, rebirthCount);
        uiRebirthStatPopup.OpenWindow();
    }
}
