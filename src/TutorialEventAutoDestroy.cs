/*
 * Starting from Start, checks every half second and destroys its object once it has no children
 * left, or once a game stage starts loading while IsInDungeon is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialEventAutoDestroy : MonoBehaviour
{
    public bool IsInDungeon = false;

    private void Start()
    {
        StartCoroutine(CoAutoDestory());
    }

    IEnumerator CoAutoDestory()
    {
        while (true)
        {
            if (GameApp.instance.IsLoadingGameStage && !IsInDungeon)
                break;

            if (this.transform.childCount <= 0)
                break;

            yield return new WaitForSeconds(0.5f);
        }

        DestroyImmediate(this.gameObject);

    }
}
