using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CartoonGUI : MonoBehaviour {

    /************************************************************************
     SerializeField (Inspector) - for binding
     * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
    [SerializeField] private GameObject[] uiCartoonScenes;
    /// <summary>
    /// Seconds each scene stays visible.
    /// </summary>
    [SerializeField] private float termTime;

    /************************************************************************
     Event Functions
     * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */

    /// <summary>
    ///  Awake function of the Unity .
    ///  @return none.
    /// </summary>
    void Awake () {

    }

    /// <summary>
    ///  OnEnable function of the Unity .
    ///  @return none.
    /// </summary>
    void OnEnable () {

    }

    /// <summary>
    ///  OnDisable function of the Unity .
    ///  @return none.
    /// </summary>
    void OnDisable() {
        // Passes a new iterator instance, which is not the running coroutine, so this call does
        // not stop it.
        StopCoroutine(PlayCartoonWithTerm());
    }

    /// <summary>
    ///  Start function of the Unity .
    ///  @return none.
    /// </summary>
    void Start () {

    }

    /// <summary>
    ///  OnDestroy function of the Unity .
    ///  @return none.
    /// </summary>
    void OnDestroy()
    {

    }

    public void PlayCartoon() {

        // Hides every scene first so only the scene chosen by the coroutine is visible.
        gameObject.SetActive(true);
        for (int index = 0; index < uiCartoonScenes.Length; ++index )
        {
            uiCartoonScenes[index].SetActive(false);
        }

        StartCoroutine(PlayCartoonWithTerm());
    }

    IEnumerator PlayCartoonWithTerm()
    {
        int index = 0;
        while (true) {
            // Wraps back to the first scene so the slideshow loops forever; an empty array would
            // throw on the index.
            if (index == uiCartoonScenes.Length ) {
                index = 0;
            }
            uiCartoonScenes[index].SetActive(true);
            yield return new WaitForSeconds(termTime);

            uiCartoonScenes[index].SetActive(false);
            index++;
        }
    }

}
