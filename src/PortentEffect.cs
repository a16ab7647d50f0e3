/*
 * Value-type settings for one named effect on a named map tile, with a turn count, a position
 * offset and a scale.
 */
using UnityEngine;

public struct PortentEffect {
    public string effectName;

    public string mapTileName;

    public int beforeOccurTurn;

    public bool isCameraMove;

    public bool isRepeatEffect;

    public Vector3 adjustPos;

    public float adjustScale;
}
