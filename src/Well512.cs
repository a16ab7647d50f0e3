/*
 * Seedable pseudo-random generator following the WELL512 recurrence over a 16-word state, with
 * helpers for ranged and weighted draws. state and index are public and change on every draw, so
 * two instances seeded alike give the same sequence only while nothing else modifies them.
 */
using UnityEngine;

public class Well512
{
    public int index;
    public int[] state = new int[16];

    public Well512() {}

    public Well512(int seed)
    {
        SetSeed(seed);
    }

    public void SetSeed(int seed)
    {
        for (int i = 0; i < 16; ++i) {
            // Each word becomes seed times (i + 1); seed 2 gives 2, 4, and so on up to 32.
            state[i] = seed * i + seed;
        }

        index = 0; 
    }

    public uint Next(int minValue, int maxValue)
    {
        // Returns a value in minValue to maxValue inclusive. Equal bounds return minValue without
        // advancing the state, and a negative bound returns 0. Example: bounds 3 and 5 take a raw
        // draw mod 3, then add 3.
        if (minValue == maxValue)
            return (uint)minValue;

        if (minValue < 0 || maxValue < 0)
            return 0;

        uint result = Next();
        return (uint)(result % (maxValue - minValue + 1) + minValue);
    }

    public uint Next(uint maxValue)
    {
        // The result lies in 0 to maxValue inclusive; maxValue 0 returns 0 without drawing.
        if (maxValue <= 0)
            return 0;

        uint result = Next();
        return result % (maxValue + 1);
    }

    /// <summary>
    /// Roll is taken from 1..sum inclusive (0 when sum is 0), and a roll r picks the first index whose
    /// running sum is &gt;= r. Example: weights {2,3} give 1-2 -&gt; index 0 and 3-5 -&gt; index 1.
    /// </summary>
    public uint Next(int[] weightValues, out int selectedIndex)
    {
        uint maxValue = 0;
        foreach (int w in weightValues)
        {
            maxValue += (uint)w;
        }

        // An empty or all-zero weight list gives a roll of 0, which selects index 0 without
        // drawing.
        uint result = maxValue == 0 ? 0 : this.Next(maxValue - 1) + 1;

        maxValue = 0;
        selectedIndex = 0;
        foreach (int weight in weightValues)
        {
            maxValue += (uint)weight;
            if (result <= maxValue)
                break;

            ++selectedIndex;
        }

        return result;
    }

    /// <summary>
    /// Same roll and selection rules as the int[] overload, applied to unsigned weights.
    /// </summary>
    public uint Next(uint[] weightValues, out int selectedIndex)
    {
        uint maxValue = 0;
        foreach (uint w in weightValues) {
            maxValue += w;
        }

        uint result = maxValue == 0 ? 0 : this.Next(maxValue - 1) + 1;

        maxValue = 0;
        selectedIndex = 0;
        foreach (uint weight in weightValues) {
            maxValue += weight;
            if (result <= maxValue)
                break;

            ++selectedIndex;
        }

        return result;
    }

    public uint Next()
    {
        int a, b, c, d;
        a = state[index];
        c = state[(index + 13) & 15];
        b = a ^ c ^ (a << 16) ^ (c << 15);
        c = state[(index + 9) & 15];
        c ^= (c >> 11);
        a = state[index] = b ^ c;
        d = (int)(a ^ ((a << 5) & 0xDA442D24L));
        // (index + 15) & 15 steps the index back by one modulo 16, so index 0 moves to 15. The
        // value returned is the word just written at the new index.
        index = (index + 15) & 15;
        a = state[index];
        state[index] = (a ^ b ^ d ^ (a << 2) ^ (b << 18) ^ (c << 28));
        return (uint)state[index];
    }
}
