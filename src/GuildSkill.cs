/*
 * Turns one GuildSkillInfo record into up to three GuildSkillEffect objects, built in slot order
 * in the constructor. Action spawns the guild character through CallGuildPlayer, which attaches
 * and initialises GuildPlayerAction. It then lets each effect pick its targets and precompute
 * amounts. GuildPlayerAction later calls TakeGuildSkill once per animation hit to apply those
 * amounts. OnEndTurnCamp forwards only System0 turn ends to the effects, and OnFinishDungeon
 * empties the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuildSkill
{
    /// <summary>
    /// Number of effect slots read from GuildSkillInfo (effect01 to effect03).
    /// </summary>
    public const int MaxSkillEffectNum = 3;

    protected readonly GuildSkillInfo data;
    int _remainTurn = 0;

    /// <summary>
    /// Holds only slots that passed the constructor's checks, so it can hold fewer than
    /// MaxSkillEffectNum entries.
    /// </summary>
    public List<GuildSkillEffect> guildSkillEffectList = new List<GuildSkillEffect>(MaxSkillEffectNum);

    private GuildSkill() { }	//外部からのコンストラクタ呼び出し防止

    /// <summary>
    /// For each slot, it skips invalid effect ids, target types that are invalid or 3 or more, and
    /// ids with no GuildSkillData. This way a half-configured slot never produces an effect.
    /// </summary>
    public GuildSkill(GuildSkillInfo guildInfoData)
    {
        this.data = guildInfoData;

        //スキルに設定している効果を抜き出しておく
        for (int i = 0; i < MaxSkillEffectNum; i++)
        {
            int id = GetEffectId(i);

            //設定されていない場合はスルー
            if (Global.IsInvalidValue(id))
            {
                continue;
            }

            byte tType = GetTargetType(i);
            // Only target types 0, 1 and 2 are kept. GetTargetType's out-of-range value of 255
            // also fails this check.
            if ((Global.IsInvalidValue(tType)) || (3 <= tType))
            {
                continue;
            }

            GuildSkillData data = GuildSkillDataManager.GetData(id);
            if (data == null)
            {
                continue;
            }

            //スキルの発生順を保持するリストに格納しておく
            guildSkillEffectList.Add(new GuildSkillEffect((GuildSkillTargetType)tType, data, guildInfoData));
        }
    }

    public GuildSkillInfo Data
    {
        get { return data; }
    }

    public int remainTurn
    {
        get
        {
            return _remainTurn;
        }
        protected set
        {
            _remainTurn = value;
        }
    }

    /// <summary>
    /// 効果IDを取得する
    /// </summary>
    public int GetEffectId(int index)
    {
        // Maps a slot index to its effect id field. Any index other than 0–2 gives -1.
        switch (index)
        {
            case 0:
                return data.effect01Id;
            case 1:
                return data.effect02Id;
            case 2:
                return data.effect03Id;
        }
        return -1;
    }

    /// <summary>
    /// 効果対象種別を取得する
    /// </summary>
    public byte GetTargetType(int index)
    {
        // Maps a slot index to its target type field. Any index other than 0–2 gives 255.
        switch (index)
        {
            case 0:
                return data.effect01Target;
            case 1:
                return data.effect02Target;
            case 2:
                return data.effect03Target;
        }
        return 255;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="lordData">LordDatasから抜き出したLordData</param>
    public void Init(LordData lordData)
    {
    }

    /// <summary>
    /// Returns false without showing the title or running any effect when the guild character could
    /// not be spawned. On success, each effect's Action only picks targets and computes amounts;
    /// stats change later, hit by hit, in TakeGuildSkill.
    /// </summary>
    public bool Action()
    {
        //ギルドスキル演出の呼び出し
        if (CallGuildPlayer() == false)
        {
            return false;
        }

        GUIManager.instance.uiGameGUI.ShowLordSkillTitle(data.skillName);

        var skillInfo = new CastGuildSkillInfo();

        for (int index = 0; index < this.guildSkillEffectList.Count; index++)
        {
            GuildSkillEffect effect = this.guildSkillEffectList[index];
            if (effect == null)
            {
                continue;
            }

            effect.Action();
        }

        return true;
    }

    /// <summary>
    /// Called once per animation hit with a zero-based hitCount; every effect receives the same
    /// pair of numbers.
    /// </summary>
    public virtual void TakeGuildSkill(int hitCount, int totalHitCount)
    {
        for (int index = 0; index < this.guildSkillEffectList.Count; index++)
        {
            GuildSkillEffect effect = this.guildSkillEffectList[index];
            if (effect == null)
            {
                continue;
            }

            effect.TakeSkill(hitCount, totalHitCount);
        }
    }
    
    public class CastGuildSkillInfo
    {
        public List<MultiTarget> _multiTargets = new List<MultiTarget>();
    }

    /// <summary>
    /// Only System0 turn ends reach the effects, so their turn counters advance once per System0
    /// turn.
    /// </summary>
    public virtual void OnEndTurnCamp(GameCampType campType, int turnNo)
    {
        if (campType != GameCampType.System0)
        {	//プレイヤー側のターンはスキルで経過しない
            return;
        }

        foreach (var effect in this.guildSkillEffectList)
        {
            if (effect == null)
            {
                continue;
            }

            effect.OnEndTurnCamp(campType, turnNo);
        }
    }

    public virtual void OnFinishDungeon()
    {
        Release();
    }

    /// <summary>
    /// Chooses a tile, moves the camera there, spawns a GuildLorder character on it, and attaches
    /// or reuses a GuildPlayerAction. Any failure along the way returns false.
    /// </summary>
    private bool CallGuildPlayer()
    {
        //キャラクタの行動終了
        var currMemberData = GameStage.instance.currentMember;
        if (currMemberData == null)
        {
            return false;
        }
        
        currMemberData.UnsetGameObjectMarks(true);


        //カメラ位置にボスが見切れないようにタイルを探し出す
        GameMapTile playerTile = null;
        // The first pass prefers the tile of the first living opponent tagged Boss.
        for (int i = 0; i < GameStage.instance.opponentCamp.Count; i++)
        {
            Character opponentData = GameStage.instance.opponentCamp[i];
            if (opponentData == null || opponentData.stats.IsDead())
            {
                //存在しないキャラとすでに死亡しているキャラはスルー
                continue;
            }

            if (opponentData.gametag.IsContainName("Boss"))
            {
                playerTile = opponentData.assets.tile;
                break;
            }
        }

        // Fallback order: the tile of opponentCamp[0] without checking whether it is alive, then
        // the tile of playerCamp[0].
        if (playerTile == null)
        {
            if (GameStage.instance.opponentCamp.Count > 0)
            {//キャラの居るタイルを探し出す
                playerTile = GameStage.instance.opponentCamp[0].assets.tile;
            }

            if (playerTile == null)
            {//キャラの居ないプレイヤータイルを探し出す
                playerTile = GameStage.instance.playerCamp[0].assets.tile;
            }
        }

        if (playerTile == null)
        {
            return false;
        }
        int lordId = this.Data.guildSkillId;

        // The camera moves before the spawn so the character appears at the framed tile.
        GameCamera.MoveTo(playerTile, 0f, 0f);

        //プレイヤー召還
        Character spawnMemberData = GameStage.instance.SpawnObject(StageObjectType.GuildLorder, lordId, playerTile, DirectionType.Front, 1f, "Guild", true);
        // The spawn must yield a LordPlayer; both a null result and any other Character type count
        // as failure.
        if (spawnMemberData == null)
        {
            return false;
        }

        var spawnedMemberData = spawnMemberData as LordPlayer;
        if (spawnedMemberData == null)
        {
            return false;
        }

        var guildPlayerAction = spawnedMemberData.gameObject.GetComponent<GuildPlayerAction>();
        if (guildPlayerAction == null)
        {
            guildPlayerAction = spawnedMemberData.gameObject.AddComponent<GuildPlayerAction>();
        }

        GameCampType camptype = GameCampType.MaxNum;
        // shaderOff values 1, 2 and 3 select the camps to dim. Any other value leaves MaxNum, and
        // then CampShaderOnOff tints nothing.
        switch (this.Data.shaderOff)
        {
            case 1: camptype = GameCampType.Player0; break;
            case 2: camptype = GameCampType.Opponent0; break;
            case 3: camptype = GameCampType.System0; break;
        }
        guildPlayerAction.Init(spawnedMemberData, this.Data.guildSkillId, this, camptype);
        LordUserManager.instance.InitLordGause();
        return true;
    }

    /// <summary>
    /// Empties the effect list; TakeGuildSkill and OnEndTurnCamp do nothing afterwards.
    /// </summary>
    private void Release()
    {
        guildSkillEffectList.Clear();
    }
}
