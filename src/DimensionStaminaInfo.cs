/*
 * Tracks dimension stamina. The current and maximum values are set on the client, while the time
 * to the next refill and the moment of the last sync come from the server. Charging raises the
 * current value and restarts the sync clock at GameRule.totalSecond. The remaining-time and resync
 * checks both measure against a deadline of remainTimeForUpdate plus syncTimeWithServer.
 */
using System;
using UnityEngine;

public class DimensionStaminaInfo
{
    public class Data
    {
        public int curValue = 0; // - client authority
        public int maxValue = 0; // - client authority
        public double remainTimeForUpdate = 0; // - server authority
        /// <summary>
        /// A negative value means no sync has happened yet, which forces IsRequireSyncWithServer to
        /// return true.
        /// </summary>
        public double syncTimeWithServer = -1; // - time sync with server
    }

    private Data _internalData = new Data();

    public Data internalData
    {
        get { return _internalData; }
    }

    public int curValue
    {
        get { return _internalData.curValue; }
    }

    public int maxValue
    {
        get { return _internalData.maxValue; }
    }

    public double remainTimeForUpdate
    {
        get { return _internalData.remainTimeForUpdate; }
    }

    public double syncTimeWithServer
    {
        get { return _internalData.syncTimeWithServer; }
    }

    public void SetData(Data data)
    {
        _internalData = data;
    }

    public void SetCurValue(int curValue)
    {
        _internalData.curValue = curValue;
    }

    public bool IsEnough(int cost)
    {
        return _internalData.curValue >= cost;
    }

    /// <summary>
    /// A value already above max is left as it is. Stamping the current time with zero remaining
    /// time marks the data as freshly synced.
    /// </summary>
    public void ChargeToMax()
    {
        if (_internalData.curValue < _internalData.maxValue)
        {
            _internalData.curValue = _internalData.maxValue;
        }
        _internalData.remainTimeForUpdate = 0;
        _internalData.syncTimeWithServer = GameRule.totalSecond;
    }

    public void ChargeToValue(int value)
    {
        if (_internalData.curValue < value)
        {
            _internalData.curValue = value;
        }
        _internalData.remainTimeForUpdate = 0;
        _internalData.syncTimeWithServer = GameRule.totalSecond;
    }

    public float GetUpdateRemainTime()
    {
        if (_internalData.syncTimeWithServer >= 0 &&
            _internalData.curValue < _internalData.maxValue)
        {
            // Example: a sync at 100 with 30 remaining gives a deadline of 130. At time 120 this
            // returns 10, and any time past 130 clamps to 0. Full stamina or no sync yet returns
            // 0.
            double overTime = _internalData.remainTimeForUpdate + _internalData.syncTimeWithServer;
            double remainTime = overTime - GameRule.totalSecond;
            return Mathf.Max(0f, System.Convert.ToSingle(remainTime));
        }
        return 0f;
    }

    /// <summary>
    /// Returns true before the first sync, or when stamina is below max and the refill deadline has
    /// passed.
    /// </summary>
    public bool IsRequireSyncWithServer()
    {
        if (_internalData.syncTimeWithServer < 0)
        {
            return true;
        }

        if (_internalData.curValue < _internalData.maxValue)
        {
            double overTime = _internalData.remainTimeForUpdate + _internalData.syncTimeWithServer;
            if (GameRule.totalSecond > overTime)
            {
                return true;
            }
        }
        return false;
    }
}
