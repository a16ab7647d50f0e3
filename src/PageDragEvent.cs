using UnityEngine;

public class PageDragEvent : MonoBehaviour {

    /// <summary>
    /// A swipe counts when the total drag passes 50 units horizontally or 10 units vertically.
    /// </summary>
    Vector2 sensitivePosition = new Vector2(50, 10);
    Vector2 savePosition = Vector2.zero;

    /// <summary>
    /// isLeft is true for a rightward drag (positive x), despite its name.
    /// </summary>
    public delegate void OnHorizeonDragFinished( bool isLeft );
    public event OnHorizeonDragFinished OnHorizonDragFinishedEvent;

    public delegate void OnVerticalDragFinished( bool isTop );
    public event OnVerticalDragFinished OnVerticalDragFinishedEvent;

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

    /// <summary>
    /// Resets the total so each drag is measured from its own start.
    /// </summary>
    public void OnDragStart() {
        savePosition = Vector2.zero;
    }

    void OnDragEnd() {

        // Horizontal is tested first; a drag that passes both thresholds reports only horizontal.
        if( savePosition.x < -sensitivePosition.x ) {
            if( OnHorizonDragFinishedEvent != null ) {
                OnHorizonDragFinishedEvent( false );
            }
            savePosition = Vector2.zero;
            return;
        }
        else if( savePosition.x > sensitivePosition.x ) {
            if( OnHorizonDragFinishedEvent != null ) {
                OnHorizonDragFinishedEvent( true );
            }
            savePosition = Vector2.zero;
            return;
        }

        if( savePosition.y < -sensitivePosition.y ) {
            if( OnVerticalDragFinishedEvent != null ) {
                OnVerticalDragFinishedEvent( false );
            }
            savePosition = Vector2.zero;
            return;
        }
        else if( savePosition.y > sensitivePosition.y ) {
            if( OnVerticalDragFinishedEvent != null ) {
                OnVerticalDragFinishedEvent( true );
            }
            savePosition = Vector2.zero;
            return;
        }
    }

    /// <summary>
    /// Adds up NGUI drag deltas over the gesture.
    /// </summary>
    void OnDrag ( Vector2 delta ) {
        savePosition += delta;
    }
}
