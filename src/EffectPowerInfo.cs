/// <summary>
/// 玩家对玩家产生影响的单个 impact 效果,
/// 也包含宠物对玩家或角色对宠物的效果
/// 当然,玩家对自己的效果也包含在内
/// </summary>
public class EffectPowerInfo
{
    public float prevPower { get; set; }	// backup of previous finalPower

    private float _finalPower = -1;    //valid hit value should not be <= 0 
    public float finalPower
    {
        get { return _finalPower; }
        // The old value moves into prevPower first: setting 30 and then 50 leaves prevPower 30 and
        // finalPower 50, and the first set stores the initial -1 in prevPower.
        set { prevPower = _finalPower; _finalPower = value; }
    }

    public bool isImmune { get; set; }    //is immune regarding to immune skills
    public bool isIgnored { get; set; }    //invincible by general invincible time
    public bool isDodged { get; set; }
    public bool isHited						// 点是否被命中
    {
        get
        {
            // An effect counts as hit only when none of the three failure flags is set.
            return !isImmune && !isIgnored && !isDodged;
        }
    }
    public bool isCritical { get; set; }

    public float heightFactor { get; set; }		// 战斗中两个玩家的高度差引起的效果修正
    public float jobFactor { get; set; }		// 战斗中攻击者和目标的职业关系对效果的修正

    public float directionFactor { get; set; }		// 战斗中角色背对时对效果的修正
    public float movingTypeFactor { get; set; }

    public string vfxName { get; set; }
    public byte panelType { get; set; }
    public int skillEffectId { get; set; }
    public bool isDoubleAttack { get; set; }

    public string hudText { get; set; }		// 该效果在HUD上发出的文字

    // 该效果是否被判定为失败（例如有可能是免疫，也有可能是闪避）
    public bool isFailed
    {
        get
        {
            // Failure is judged from finalPower alone through Global.IsInvalidValue, independent
            // of the immune, ignored and dodged flags.
            return Global.IsInvalidValue(finalPower);
        }
    }

    public GameLogObject log { get; private set; }

    public void Log(string format, params object[] args)
    {
        if (log == null)
        {
            // The log object is created lazily on the first Log call, so LogToString returns an
            // empty string until something has been logged.
            log = new GameLogObject();
        }

        log.Log(string.Format(format, args));
    }

    public string LogToString()
    {
        if (log == null)
        {
            return string.Empty;
        }

        return log.ToString();
    }

    public int index;

    public EffectPowerInfo()
    {
        // Defaults are index -1 and height and job factors of 1, while the direction and
        // moving-type factors stay 0.
        index = -1;
        heightFactor = 1;
        jobFactor = 1;
    }

    public EffectPowerInfo( EffectPowerInfo eInfo )
    {
        index = eInfo.index;

        heightFactor = eInfo.heightFactor;
        jobFactor = eInfo.jobFactor;

        prevPower = eInfo.prevPower;
        // Writing the backing field directly keeps the copied prevPower, which the finalPower
        // setter would otherwise overwrite.
        _finalPower = eInfo.finalPower;

        isImmune = eInfo.isImmune;
        isIgnored = eInfo.isIgnored;
        isDodged = eInfo.isDodged;

        isCritical = eInfo.isCritical;

        heightFactor = eInfo.heightFactor;
        jobFactor = eInfo.jobFactor;

        directionFactor = eInfo.directionFactor;
        movingTypeFactor = eInfo.movingTypeFactor;

        vfxName = eInfo.vfxName;
        hudText = eInfo.hudText;
        panelType = eInfo.panelType;
        skillEffectId = eInfo.skillEffectId;
        isDoubleAttack = eInfo.isDoubleAttack;
    }

    /// <summary>
    /// Chains to the default constructor for its factor defaults, then replaces the index.
    /// </summary>
    public EffectPowerInfo( int index ) : this() 
    {
        this.index = index;
    }
}
