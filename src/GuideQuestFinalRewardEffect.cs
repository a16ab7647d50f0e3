/*
 * Shows one reward icon for a guide quest's final reward. SetRewardIcon creates the icon from the
 * shared prefab under rewardIconParent on its first call. Later calls reuse that icon, display it
 * according to the reward type, or hide it for RewardType.None.
 */
using UnityEngine;

public class GuideQuestFinalRewardEffect : MonoBehaviour {
  [SerializeField]
  public Transform rewardIconParent;
  private RewardIcon rewardIcon;
  
  [SerializeField] public float showRewardEffectDelay = 0.0f;
  [SerializeField] public Animation effectAnimation = null;
  [SerializeField] public float iconSetTiming = 0.1f;

  void OnEnable() {
    SetReward();
  }

  void OnDisable() {
  }

  public void SetRewardIcon(RewardType type, int value, int value2) {
    // Created on the first call only; later calls only change what the existing icon shows.
    if (rewardIcon == null) {
      WidgetGUIPrefabs guiPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
      RewardIcon rewardIconPrefab = guiPrefabs.rewardIconPrefab;
      rewardIcon = Instantiate(rewardIconPrefab) as RewardIcon;
      UtilFunc.SetTransform(rewardIcon.gameObject, 
                            rewardIconParent, 
                            rewardIconPrefab.transform);
      rewardIcon.transform.localPosition = Vector3.zero;
    }

    // None hides the icon and leaves whatever it last displayed.
    if (type == RewardType.None) {
      rewardIcon.gameObject.SetActive(false);
      return;
    }

    rewardIcon.gameObject.SetActive(true);

    switch (type) {
      case RewardType.Equipment: {
        rewardIcon.ShowIconAsEquipment(value, true, -1, true, true);
      }
      break;

      case RewardType.Monster: {
        rewardIcon.ShowIconAsMonster(value, true, -1, value2, true);
      }
      break;

      // Gene and Item rewards look up their data by value before display.
      case RewardType.Gene: {
        rewardIcon.ShowIconAsGene(GeneDataManager.instance.GetGeneData(value), value2, true);
      }
      break;

      case RewardType.Item: {
        rewardIcon.ShowIconAsItem(ItemManager.GetItem(value), value2, true, true, false, false, false);
      }
      break;

      // Gacha and GachaSet both display as Gacha. Any type without its own case falls through to
      // ShowIconAsCost.
      case RewardType.Gacha:
      case RewardType.GachaSet: {
        rewardIcon.ShowIconAsGacha(RewardType.Gacha, value, value2, true);
      }
      break;

      default: {
        rewardIcon.ShowIconAsCost(type, value, false, true, true);
      }
      break;
    }
  }

  void SetReward() {
    
  }
}
