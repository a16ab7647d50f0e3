/*
 * Lists a monster's immunity texts in the popup labels, packed to the front, with the leftover
 * labels cleared.
 */
using UnityEngine;

public class CharacterDetailEmmuneDetailPopup : WindowGUI
{
    [SerializeField]
    private UILabel[] uiEmmuneInfos;

    private void Awake()
	{
	}
	
	private void OnEnable()
	{

	}
	
	private void OnDisable()
	{

	}
	
	private void Start()
	{
	}


	private void OnDestroy()
	{
	}

    public void UpdateDisplay(MonsterData mData)
    {
        int count = 0;
        // Infos are queried by position but written packed: if only infos 1 and 2 of three are
        // valid, labels 0 and 1 get them and label 2 is cleared.
        for(int i = 0; i < uiEmmuneInfos.Length; i++)
        {
            string sInfo = PowerMonManager.GetEmmuneInfo(mData, i);
            if(Global.IsValidValue(sInfo))
            {
                uiEmmuneInfos[count].text = sInfo;
                count++;
            }
        }

        for(int i = count; i < uiEmmuneInfos.Length; i++)
        {
            uiEmmuneInfos[i].text = string.Empty;
        }
    }
}
