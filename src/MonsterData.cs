/*
 * Holds one monster row built from a 24-column CSV record: ids, int and float stats, byte levels
 * and a description. ReadData fills the fields by column position and GetValueAtIndex returns them
 * by the same index for the manager's searches. CopyTo copies every column into another row.
 * creatureData resolves creatureid against the creature table each time it is read.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterData
{
    /// <summary>
    /// These indexes must stay in step with the column order in ReadData and the cases in
    /// GetValueAtIndex; iDesc at 23 is the last column.
    /// </summary>
    public const byte iMonsterId = 0;
    public const byte iCreatureid = 1;
    public const byte iCognitionRange = 2;
    public const byte iBoss = 3;
    public const byte iLevel = 4;
    public const byte iHpRate = 5;
    public const byte iApRate = 6;
    public const byte iHp = 7;
    public const byte iMp = 8;
    public const byte iAp = 9;
    public const byte iDr = 10;
    public const byte iCr = 11;
    public const byte iDodge = 12;
    public const byte iHr = 13;
    public const byte iCar = 14;
    public const byte iCadr = 15;
    public const byte iMovePoint = 16;
    public const byte iSkill0Lv = 17;
    public const byte iSkill1Lv = 18;
    public const byte iSkill2Lv = 19;
    public const byte iPassiveLv = 20;
    public const byte iTribalism = 21;
    public const byte iMoveSpeed = 22;
    public const byte iDesc = 23;

    [SerializeField]
    private int _monsterId;
    [SerializeField]
    private int _creatureid;
    [SerializeField]
    private byte _cognitionRange;
    [SerializeField]
    private byte _boss;
    [SerializeField]
    private int _level;
    [SerializeField]
    private float _hpRate;
    [SerializeField]
    private float _apRate;
    [SerializeField]
    private int _hp;
    [SerializeField]
    private int _mp;
    [SerializeField]
    private int _ap;
    [SerializeField]
    private float _dr;
    [SerializeField]
    private float _cr;
    [SerializeField]
    private float _dodge;
    [SerializeField]
    private float _hr;
    [SerializeField]
    private float _car;
    [SerializeField]
    private float _cadr;
    [SerializeField]
    private byte _movePoint;
    [SerializeField]
    private byte _skill0Lv;
    [SerializeField]
    private byte _skill1Lv;
    [SerializeField]
    private byte _skill2Lv;
    [SerializeField]
    private byte _passiveLv;
    [SerializeField]
    private byte _tribalism;
    [SerializeField]
    private float _moveSpeed;
    [SerializeField]
    private string _desc;
    
    public int monsterId
    {
        get
        {
            return _monsterId;
        }
        set
        {
            _monsterId = value;
        }
    }
    
    public int creatureid
    {
        get
        {
            return _creatureid;
        }
        set
        {
            _creatureid = value;
        }
    }

    /// <summary>
    /// The creature table row of the monster's creature id; null when there is none.
    /// </summary>
    public CreatureData creatureData
    {
        get
        {
            // The row is looked up again on every read; nothing is cached here.
            return CreatureDataManager.GetData(_creatureid);
        }
    }
    
    public byte cognitionRange
    {
        get
        {
            return _cognitionRange;
        }
        set
        {
            _cognitionRange = value;
        }
    }
    
    public byte boss
    {
        get
        {
            return _boss;
        }
        set
        {
            _boss = value;
        }
    }
    
    public int level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
        }
    }
    
    public float hpRate
    {
        get
        {
            return _hpRate;
        }
        set
        {
            _hpRate = value;
        }
    }
    
    public float apRate
    {
        get
        {
            return _apRate;
        }
        set
        {
            _apRate = value;
        }
    }
    
    public int hp
    {
        get
        {
            return _hp;
        }
        set
        {
            _hp = value;
        }
    }
    
    public int mp
    {
        get
        {
            return _mp;
        }
        set
        {
            _mp = value;
        }
    }
    
    public int ap
    {
        get
        {
            return _ap;
        }
        set
        {
            _ap = value;
        }
    }
    
    public float dr
    {
        get
        {
            return _dr;
        }
        set
        {
            _dr = value;
        }
    }
    
    public float cr
    {
        get
        {
            return _cr;
        }
        set
        {
            _cr = value;
        }
    }
    
    public float dodge
    {
        get
        {
            return _dodge;
        }
        set
        {
            _dodge = value;
        }
    }
    
    public float hr
    {
        get
        {
            return _hr;
        }
        set
        {
            _hr = value;
        }
    }
    
    public float car
    {
        get
        {
            return _car;
        }
        set
        {
            _car = value;
        }
    }
    
    public float cadr
    {
        get
        {
            return _cadr;
        }
        set
        {
            _cadr = value;
        }
    }
    
    public byte movePoint
    {
        get
        {
            return _movePoint;
        }
        set
        {
            _movePoint = value;
        }
    }
    
    public byte skill0Lv
    {
        get
        {
            return _skill0Lv;
        }
        set
        {
            _skill0Lv = value;
        }
    }
    
    public byte skill1Lv
    {
        get
        {
            return _skill1Lv;
        }
        set
        {
            _skill1Lv = value;
        }
    }
    
    public byte skill2Lv
    {
        get
        {
            return _skill2Lv;
        }
        set
        {
            _skill2Lv = value;
        }
    }
    
    public byte passiveLv
    {
        get
        {
            return _passiveLv;
        }
        set
        {
            _passiveLv = value;
        }
    }
    
    public byte tribalism
    {
        get
        {
            return _tribalism;
        }
        set
        {
            _tribalism = value;
        }
    }
    
    public float moveSpeed
    {
        get
        {
            return _moveSpeed;
        }
        set
        {
            _moveSpeed = value;
        }
    }
    
    public string desc
    {
        get
        {
            return _desc;
        }
        set
        {
            _desc = value;
        }
    }

    public void ReadData(CsvHelper.CsvReader reader)
    {
		// An empty record leaves the row unchanged, so a fresh row keeps zeros and a null desc.
		if (null == reader || reader.IsRecordEmpty()) return;
		
		// Both id columns go through DataFunc.ConvertHexU32 on the raw field string; every other
		// column uses a typed GetField.
		monsterId = DataFunc.ConvertHexU32(reader.GetField(0));
		creatureid = DataFunc.ConvertHexU32(reader.GetField(1));
		// Byte columns are read as byte, so their values must fit 0 to 255.
		cognitionRange = reader.GetField<byte>(2);
		boss = reader.GetField<byte>(3);
		level = reader.GetField<int>(4);
		// Float columns are parsed as float; columns 5 and 6 come before the int stats at 7 to 9.
		hpRate = reader.GetField<float>(5);
		apRate = reader.GetField<float>(6);
		hp = reader.GetField<int>(7);
		mp = reader.GetField<int>(8);
		ap = reader.GetField<int>(9);
		dr = reader.GetField<float>(10);
		cr = reader.GetField<float>(11);
		dodge = reader.GetField<float>(12);
		hr = reader.GetField<float>(13);
		car = reader.GetField<float>(14);
		cadr = reader.GetField<float>(15);
		movePoint = reader.GetField<byte>(16);
		skill0Lv = reader.GetField<byte>(17);
		skill1Lv = reader.GetField<byte>(18);
		skill2Lv = reader.GetField<byte>(19);
		passiveLv = reader.GetField<byte>(20);
		tribalism = reader.GetField<byte>(21);
		moveSpeed = reader.GetField<float>(22);
		// The description is read last, at column 23, to match iDesc.
		desc = reader.GetField<string>(23);
		
    }

    public object GetValueAtIndex(int index)
    {
        // Each field is boxed with its own type: int, byte or float. For a row with level 10,
        // index 4 returns a boxed int 10, whose string form "10" is what the manager compares.
        switch (index)
        {
            case 0:
                return monsterId;
            case 1:
                return creatureid;
            case 2:
                return cognitionRange;
            case 3:
                return boss;
            case 4:
                return level;
            case 5:
                return hpRate;
            case 6:
                return apRate;
            case 7:
                return hp;
            case 8:
                return mp;
            case 9:
                return ap;
            case 10:
                return dr;
            case 11:
                return cr;
            case 12:
                return dodge;
            case 13:
                return hr;
            case 14:
                return car;
            case 15:
                return cadr;
            case 16:
                return movePoint;
            case 17:
                return skill0Lv;
            case 18:
                return skill1Lv;
            case 19:
                return skill2Lv;
            case 20:
                return passiveLv;
            case 21:
                return tribalism;
            case 22:
                return moveSpeed;
            case 23:
                return desc;
            default:
                // Any index outside 0 to 23 yields null.
                return null;
        }
    }

    public void CopyTo(MonsterData other)
    {
		// Copies all 24 columns. creatureData is not copied because it is read from creatureid, so
		// other resolves to the same creature row.
		other.monsterId = this.monsterId;
		other.creatureid = this.creatureid;
		other.cognitionRange = this.cognitionRange;
		other.boss = this.boss;
		other.level = this.level;
		other.hpRate = this.hpRate;
		other.apRate = this.apRate;
		other.hp = this.hp;
		other.mp = this.mp;
		other.ap = this.ap;
		other.dr = this.dr;
		other.cr = this.cr;
		other.dodge = this.dodge;
		other.hr = this.hr;
		other.car = this.car;
		other.cadr = this.cadr;
		other.movePoint = this.movePoint;
		other.skill0Lv = this.skill0Lv;
		other.skill1Lv = this.skill1Lv;
		other.skill2Lv = this.skill2Lv;
		other.passiveLv = this.passiveLv;
		other.tribalism = this.tribalism;
		other.moveSpeed = this.moveSpeed;
		other.desc = this.desc;
    }
}
