
/// <summary>
/// Shows the lord's portrait: UpdateDisplay takes the lord's illust name, converts it to the
/// square-form creature sprite name, and applies that sprite and its player icon atlas to every
/// assigned slot, skipping empty ones.
/// </summary>
public class DungeonDetailLordInfoGUI : UnityEngine.MonoBehaviour {

    /// <summary>
    /// Two portrait slots by default; either one may be left unassigned.
    /// </summary>
    [UnityEngine.SerializeField] private UISprite[] uiLordIllusts = new UISprite[2];

    private void Awake() {
    }

    private void OnEnable() {
    }

    private void OnDisable() {
    }

    private void Start() {
    }

    private void OnDestroy() {
    }

    public void UpdateDisplay() {
        UpdateDisplayAtLord();
    }

    private void UpdateDisplayAtLord() {
        string illustName = LordUserManager.instance.lordData.illustName;
        illustName = GameRule.GetCreatureIllustSpriteName(illustName, (byte)CreatureFormType.Square);
        for (int loop = 0; loop < uiLordIllusts.Length; loop++) {
            if (uiLordIllusts[loop] == null)
                continue;

            uiLordIllusts[loop].atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
            uiLordIllusts[loop].spriteName = illustName;
        }
    }
}
