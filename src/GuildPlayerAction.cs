/*
 * Runs the on-stage performance of a guild skill character that has just been spawned, and times
 * the skill's hits to it. Init plays the cast effect and sound, starts the cast animation, dims
 * the chosen camps, starts camera directing and hides the battle UI. Update accumulates seconds
 * since Init and, at the times listed in the VfxInfo, fires hit, damage and cast-voice events;
 * each hit calls the current guild skill's TakeGuildSkill so effects land in step with the
 * animation. Once the timer passes endFrame, OnEndFrme restores the UI, and a coroutine undoes the
 * tinting and weather changes, destroys the spawned character and tells the skill manager, GUI and
 * battle manager the act is over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildPlayerAction : MonoBehaviour
{
    private WrapMode wrapMode
    {
        get { return WrapMode.Once; }
    }

    // skillの属性値
    private float _extraAnimationTime = 0f;

    /// <summary>
    /// Seconds added after the clip's 95% point before the action ends; copied from
    /// vfx.extraAniTime in Init and left at 0 when no VfxInfo is found for the skill.
    /// </summary>
    private float extraAnimationTime
    {
        get
        {
            return _extraAnimationTime;
        }
        set
        {
            _extraAnimationTime = value;
        }
    }
    private float hitFrame
    {
        get;
        set;
    }
    private float damageFrame
    {
        get;
        set;
    }
    private float damageNumberFrame
    {
        get;
        set;
    }

    /// <summary>
    /// State of the clip PlayAnimation looked up by name; it stays null when the owner has no clip
    /// of that name.
    /// </summary>
    protected AnimationState animationState
    {
        get;
        private set;
    }
    /// <summary>
    /// Time in seconds, compared against currentFrame, at which the performance ends. OnEndFrme
    /// sets it to Global.AniCompleteFrame, and Update treats that value as "already finished".
    /// </summary>
    private float endFrame
    {
        get;
        set;
    }

    /// <summary>
    /// Seconds elapsed since the performance started, accumulated from Time.deltaTime in Update.
    /// </summary>
    private float currentFrame
    {
        get;
        set;
    }

    /// <summary>
    /// Index of the next entry in vfxFrames whose hit time has not yet fired; it moves forward by
    /// at most one per Update.
    /// </summary>
    private int hitFrameIndex = 0;
    /// <summary>
    /// Index of the next vfxFrames entry whose damage time has not yet fired; it advances
    /// independently of hitFrameIndex.
    /// </summary>
    private int damageFrameIndex = 0;
    /// <summary>
    /// Index of the next cast voice to play; castVoices and castVoiceFrames are read at the same
    /// index.
    /// </summary>
    private int castVoiceIndex = 0;

    VfxInfo vfx = null;

    Character owner = null;
    GameObject ownerGo = null;

    private GuildSkill lordActiveSkillBase = null;

    bool IsEndable()
    {
        return false;
    }

    /// <summary>
    /// Orthographic size captured in Init before camera directing starts; it is handed to
    /// CameraActionBySkill.
    /// </summary>
    private float currentCamerasize;

    /// <summary>
    /// Camp whose characters get dimmed during the performance. GameCampType.MaxNum matches no case
    /// in CampShaderOnOff, so with that value nothing is tinted.
    /// </summary>
    private GameCampType offcamptype = GameCampType.MaxNum;

    public void OnDestroy()
    {
    }

    /// <summary>
    /// Returns at once on a null character, before any manager is notified. Otherwise it registers
    /// the act with BattleManager and adds the score bonus, then looks up the VfxInfo for skillid.
    /// If none exists it ends straight away through OnEndFrme. If one exists it starts the effects,
    /// animation, tinting, camera and UI changes.
    /// </summary>
    public void Init(Character lordplayer, int skillid, GuildSkill lordActiveSkillBase, GameCampType camptype)
    {

        if (lordplayer == null)
        {
            return;
        }

        // Paired with OnCompleteLordSkillAct at the end of OnRemoveLordPlayer. That pairing also
        // holds on the no-vfx path, because OnEndFrme always starts that coroutine.
        BattleManager.instance.OnStartLordSkillAct();

        //スコアボーナスを加算
        ScoreManager.instance.AddLordSkillBonus();

        // Read before the camera directing below can change the orthographic size.
        currentCamerasize = GameCamera.instance.orthoSize;

        int id = Global.Infinite;
        owner = lordplayer;

        id = skillid;

        this.lordActiveSkillBase = lordActiveSkillBase;

        this.offcamptype = camptype;

        ownerGo = owner.gameObject;
        if (owner.assets.template != null)
        {
            vfx = owner.assets.template.GetVfxInfoWithSkillId(id);

            if (vfx != null)
            {
                extraAnimationTime = vfx.extraAniTime;
            }
        }

        // Without a VfxInfo the animation, tinting, camera and UI hiding below are all skipped.
        // OnEndFrme still runs the full cleanup, and Update stays idle because vfx is null.
        if (vfx != null)
        {
            EffectManager.PlayEffect(vfx.castPrefebName, ownerGo);
            SoundManager.PlayEffect(vfx.castSound, ownerGo, false);
        }
        else
        {
            OnEndFrme();
            return;
        }

        // Also sets endFrame as a side effect through PlayAnimation. The returned motion number,
        // or -1, picks the camera directing variant.
        int animationNo = SetPlayAnimation();

        // false means dim. OnRemoveLordPlayer calls this again with true to restore white.
        CampShaderOnOff(offcamptype, false);

        //演出の処理
        CameraActionBySkill cameraActionBySkill = this.gameObject.GetComponent<CameraActionBySkill>();
        if (cameraActionBySkill == null)
        {
            cameraActionBySkill = this.gameObject.AddComponent<CameraActionBySkill>();
        }
        // The directing index comes from GuildSkillManager.selectedBattleSkillID rather than the
        // skillid argument.
        cameraActionBySkill.PlayActionDirecting((LordActiveSkillIndex)GuildSkillManager.instance.selectedBattleSkillID, animationNo, owner.assets.tile, this.currentCamerasize);

        //ギルドスキルの時は配置物の非表示はしない
        if (GameConfig.instance.optionGraphicQuality != GameConfig.GraphicQuality.Low)
        {
            GameStage.instance.SetWeatherEffectOnOff(false);
        }


        // This cast assumes the LordSkillGUI window exists. OnRemoveLordPlayer fetches the same
        // window again to call EndLordSkill.
        var window = GUIManager.instance.GetWindow(WindowType.LordSkillGUI) as LordSkillGUI;

        // 演出プレハブを呼びつつ
        window.ExcuteLordSkill();

        // Hides the battle UI and the help line. OnEndFrme shows them again unless the mission has
        // been cleared.
        var gameUi = GUIManager.instance.uiGameGUI;
        gameUi.UIAsBattle();
        gameUi.HideUIMenuAsBattle();
        //ラインをOFFに
        gameUi.PartGUIActive(GameGUIType.HelpLine, false);
    }


    /// <summary>
    /// Does nothing until Init has found a VfxInfo with at least one frame entry.
    /// </summary>
    private void Update()
    {
        if ((vfx == null) || (vfx.vfxFrames == null) || (vfx.vfxFrames.Length <= 0))
        {
            return;
        }

        // Stops all event firing once OnEndFrme has marked the act finished.
        if (this.endFrame == Global.AniCompleteFrame)
        {
            return;
        }

        this.currentFrame += Time.deltaTime;

        // Crossing endFrame ends the act, but the hit, damage and voice checks below still run in
        // this same frame.
        if (this.currentFrame >= this.endFrame)
        {
            this.OnEndFrme();
        }


        // Only one hit fires per Update. For example, if a long frame moves currentFrame past the
        // hit times of entries 1 and 2 together, entry 1 fires now and entry 2 fires on the next
        // Update.
        if (this.hitFrameIndex < vfx.vfxFrames.Length)
        {
            if (this.currentFrame >= vfx.vfxFrames[this.hitFrameIndex].hitFrame)
            {
                // The post-increment passes the index being fired and the total count. Effects
                // treat index == Length - 1 as the final hit.
                this.OnHitFrame(this.hitFrameIndex++, vfx.vfxFrames.Length);
            }
        }

        if (this.damageFrameIndex < vfx.vfxFrames.Length)
        {
            if (this.currentFrame >= vfx.vfxFrames[this.damageFrameIndex].damageFrame)
            {
                this.OnDamageFrame(this.damageFrameIndex++, vfx.vfxFrames.Length);
            }
        }

        // The loop is bounded by castVoices.Length, and each threshold is read from
        // castVoiceFrames at the same index.
        if (this.castVoiceIndex < vfx.castVoices.Length)
        {
            if (this.currentFrame >= vfx.castVoiceFrames[this.castVoiceIndex])
            {
                this.OnCastVoiceFrame(this.castVoiceIndex++);
            }
        }
    }

    /// <summary>
    /// Setting the sentinel first keeps Update from calling this again on later frames.
    /// </summary>
    private void OnEndFrme()
    {
        this.endFrame = Global.AniCompleteFrame;

        //リザルトに遷移する時はUI表示をしない(詳細情報不正アクセスエラー回避)
        if (GameStage.instance.isClearMission == false)
        {
            //ラインと敵情報をONに
            var gameUi = GUIManager.instance.uiGameGUI;
            // Restores the UI hidden at the end of Init.
            gameUi.ShowUIAsBattle();
            gameUi.ShowUIMenuAsBattle();
            gameUi.PartGUIActive(GameGUIType.HelpLine, true);
        }

        // The coroutine runs on this component, which sits on the spawned character's game object.
        StartCoroutine(this.OnRemoveLordPlayer());
    }

    /// <summary>
    /// Undoes Init's changes and then removes the spawned character. Grid reset and tint restore
    /// read owner, so they come before owner.gameObject is destroyed. The manager, GUI and battle
    /// notifications come last.
    /// </summary>
    private IEnumerator OnRemoveLordPlayer()
    {
        // 配置オブジェクトの表示を復元する
        if (GameConfig.instance.optionGraphicQuality != GameConfig.GraphicQuality.Low)
        {
            GameStage.instance.SetWeatherEffectOnOff(true);
        }

        //演出のラストが止まる？為
        yield return new WaitForSeconds(0.2f);
        // All cleanup after this point runs 0.2 seconds after OnEndFrme.
        owner.effects.RemoveAllEffects(StatusEffectContainerType.All);

        CampShaderOnOff(offcamptype, true);

        // Reads the owner's tile before the owner's object is destroyed on the following lines.
        AIManager.instance.EnableResetGrid(owner.assets.tile);

        UtilFunc.Destroy(owner.gameObject);

        GuildSkillManager.instance.ClearCurrentSkill();

        var lordSkill = GUIManager.instance.GetWindow(WindowType.LordSkillGUI) as LordSkillGUI;
        lordSkill.EndLordSkill();

        BattleManager.instance.OnCompleteLordSkillAct();

        yield break;
    }

    /// <summary>
    /// Plays the clip whose name equals castPrefebName. It returns that name's final character as a
    /// digit: a name ending in 2 yields 2, and a name ending in a letter yields -1. It returns -1
    /// without playing anything when vfx or the name is null.
    /// </summary>
    protected int SetPlayAnimation()
    {
        if (vfx == null)
        { return -1; }

        if (vfx.castPrefebName == null)
        { return -1; }

        //EffectCastPrefebせ保持されている終端の番号がモーション番号(プレハブ名よりモーション名算出)
        string animationName = vfx.castPrefebName;

        PlayAnimation(animationName, WrapMode.Once);

        int result = 0;
        // Only one character is parsed, so the result is always in the range 0–9 or -1.
        string lastChar = animationName[animationName.Length - 1].ToString();

        if (int.TryParse(lastChar, out result))
        { return result; }

        return -1;
    }

    /// <summary>
    /// When the owner has no Animation component or the name is empty, nothing plays and endFrame
    /// keeps its previous value.
    /// </summary>
    protected void PlayAnimation(string animationName, WrapMode warpMode)
    {
        if (ownerGo.animation != null)
        {
            if (string.IsNullOrEmpty(animationName) == false)
            {
                this.animationState = ownerGo.animation[animationName];

                if (this.animationState != null)
                {
                    // Example: a 2.0 s clip with extraAnimationTime 0.5 gives endFrame = 2.0 ×
                    // 0.95 + 0.5 = 2.4 s.
                    this.endFrame = this.animationState.length * 0.95f + extraAnimationTime;
                    ownerGo.animation.CrossFade(animationName);
                    // Uses the wrapMode property, which is always WrapMode.Once, rather than the
                    // warpMode argument.
                    ownerGo.animation.wrapMode = this.wrapMode;
                    this.animationState.time = 0.001f;
                }
                else
                {
                    // When no clip has that name, the act ends after 0.1 s of elapsed time.
                    this.endFrame = 0.1f;
                }
            }
        }
    }

    /// <summary>
    /// Tints characters by the camp code GuildSkill maps from shaderOff. Player0 dims the player
    /// camp except the owner, System0 dims the opponent camp, and Opponent0 dims both. Any other
    /// value does nothing. Passing true restores Color.white to the same set.
    /// </summary>
    private void CampShaderOnOff(GameCampType camptype, bool TurnOnOff)
    {
        switch (camptype)
        {
            case GameCampType.System0:

                foreach (var test in GameStage.instance.opponentCamp)
                {
                    if (TurnOnOff)
                    {
                        test.assets.ChangeTintColor(Color.white);
                    }
                    else
                    {
                        test.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
                    }
                }
                break;

            case GameCampType.Player0:

                foreach (var test in GameStage.instance.playerCamp)
                {
                    // Skips the spawned guild character itself so it stays untinted.
                    if (this.owner == test)
                    {
                        continue;
                    }

                    if (TurnOnOff)
                    {
                        test.assets.ChangeTintColor(Color.white);
                    }
                    else
                    {
                        test.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
                    }
                }
                break;

            // This case covers both camps: the player camp minus the owner, then every opponent.
            case GameCampType.Opponent0:

                foreach (var test in GameStage.instance.playerCamp)
                {
                    if (this.owner == test)
                    {
                        continue;
                    }

                    if (TurnOnOff)
                    {
                        test.assets.ChangeTintColor(Color.white);
                    }
                    else
                    {
                        test.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
                    }
                }

                foreach (var test in GameStage.instance.opponentCamp)
                {
                    if (TurnOnOff)
                    {
                        test.assets.ChangeTintColor(Color.white);
                    }
                    else
                    {
                        test.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
                    }
                }

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Applies the skill's effects for this hit through GuildSkillManager.currentSkill before
    /// checking the frame entry. A null entry therefore still counts as a hit and only skips the
    /// projectile effect and sound.
    /// </summary>
    private void OnHitFrame(int currentFrameNo, int maxFrameNum)
    {
        //ギルドスキルを発動させる
        if (GuildSkillManager.instance.currentSkill != null)
        {
            GuildSkillManager.instance.currentSkill.TakeGuildSkill(currentFrameNo, maxFrameNum);
        }

        if (vfx.vfxFrames[currentFrameNo] == null)
        {
            return;
        }

        //プロジェクタイルのパーティクル表示
        EffectManager.PlayEffect(vfx.vfxFrames[currentFrameNo].projectilePrefab, ownerGo);
        //プロジェクタイルのサウンド出力
        SoundManager.PlayEffect(vfx.vfxFrames[currentFrameNo].projectileSound, ownerGo, false);
    }

    private void OnDamageFrame(int currentFrameNo, int maxFrameNum)
    {
        if (vfx.vfxFrames[currentFrameNo] == null)
        {
            return;
        }

        //ダメージ演出の処理なし
    }

    /// <summary>
    /// currentFrameNo indexes castVoices; Update has already checked it against castVoices.Length.
    /// </summary>
    private void OnCastVoiceFrame(int currentFrameNo)
    {
        SoundManager.PlayEffect(vfx.castVoices[currentFrameNo], ownerGo, false);
    }
}
