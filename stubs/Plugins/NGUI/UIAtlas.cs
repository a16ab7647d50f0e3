// Stands in for NGUI's UIAtlas: a named set of sprites. Atlas art is not in the repository; an atlas
// knows the names of its sprites when they are given to it.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<string> mSpriteNames = new List<string>();

	public List<string> spriteNames
	{
		get { return mSpriteNames; }
	}

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (string spriteName in mSpriteNames) list.Add(spriteName);
		return list;
	}
}
