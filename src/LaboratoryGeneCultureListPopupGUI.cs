/*
 * Lists the genes of one culture type in a recycling scroll view as info entries, with a
 * placeholder panel when there are none. OpenWindow opens the base popup, has GeneCultureManager
 * load its shared geneList for the type, and sizes the scroll view to that list's count. The
 * scroll view then calls UpdateItemsAsDraggable for each visible index, which looks up that index
 * in geneList.
 */
using System;
using UnityEngine;

[Serializable]
public class LaboratoryGeneCultureListPopupGUI : LaboratoryGeneCulturePopupGUIBase
{
    [SerializeField]
    private UIScrollView2 uiScrollView;

    [SerializeField]
    private LaboratoryGeneElement laboratoryGeneElement;

    [SerializeField]
    private UILabel uiNotAvailableLabel;

    [SerializeField]
    private GameObject uiParentOfNotAvailable;

    public void Awake()
    {
        this.uiNotAvailableLabel.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureNotAvailble);
    }

    /// <summary>
    /// This hides the base Start, so it calls base.Start itself to register the close button before
    /// setting the title.
    /// </summary>
    public new void Start()
    {
        base.Start();
        this.uiWindowNames.text = StringTableManager.GetString(UIText.CommonDetailInfo);
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
        if (this.uiScrollView != null)
        {
            this.uiScrollView.Destory();
        }
    }

    public bool OpenWindow(GeneCultureType type)
    {
        this.OpenWindow();
        GeneCultureManager.instance.LoadGeneList(type);
        // The list is loaded on the line above because both the row count here and every per-row
        // lookup read it.
        this.uiScrollView.Init(GeneCultureManager.instance.geneList.Count, new UIScrollView2.ChangeIndexDelegate(this.UpdateItemsAsDraggable), this.laboratoryGeneElement.gameObject, -1);
        this.uiScrollView.UpdateItemCallback();
        this.uiScrollView.UpdateCurrentPosition();
        if (GeneCultureManager.instance.geneList.Count == 0)
        {
            this.uiParentOfNotAvailable.SetActive(true);
        }
        else
        {
            this.uiParentOfNotAvailable.SetActive(false);
        }
        return true;
    }

    private void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        LaboratoryGeneElement component = item.Target.GetComponent<LaboratoryGeneElement>() as LaboratoryGeneElement;
        if (Global.IsInvalidValue(index))
        {
            component.gameObject.SetActive(false);
            return;
        }
        GeneCultureManager.LaboratoryGeneInfo laboratoryGeneInfo;
        // An index with no entry in geneList hides the element, so it does not show data left over
        // from its earlier use.
        if (GeneCultureManager.instance.geneList.TryGetValue(index, out laboratoryGeneInfo))
        {
            component.SetGeneProperty(index, laboratoryGeneInfo.ItemCode, laboratoryGeneInfo.Count, laboratoryGeneInfo.IsSelected);
            // Count is hidden and info mode is turned on, and no select handler is registered on
            // the element here.
            component.HideCount(true);
            component.ChangeInfoMode(true);
            component.SetDragParent(this.uiScrollView);
        }
        else
        {
            component.gameObject.SetActive(false);
            return;
        }
        component.gameObject.SetActive(true);
    }
}
