/*
 * Holds the single shared content manager for hero boards, created eagerly; the private
 * constructor allows no other instance.
 */
using UnityEngine;

public class HeroBoardContentManager : BoardContentBaseManager
{
    static readonly HeroBoardContentManager _instance = new HeroBoardContentManager();

    public static HeroBoardContentManager instance
    {
        get
        {
            return HeroBoardContentManager._instance;
        }
    }

    HeroBoardContentManager()
    {

    }

}
