/*
 * Runs a one-shot, timed sequence that opens the guild screen for a user type and then destroys
 * its own GameObject. A coroutine closes the lobby, opens the no-member or guild lobby window,
 * briefly opens the InputBreaker window, and then handles attendance. If a GuildNagativePopupGUI
 * is open at that point, the attendance step is deferred to that popup's close event through a
 * handler that unsubscribes itself.
 */
using UnityEngine;
using System.Collections;

public class GuildOpenManager : MonoBehaviour {
  void Start () {
  }
  
  /// <summary>
  /// Entry point; the coroutine runs on this component, so it must be on an active GameObject.
  /// </summary>
  public void SetGuildOpenPage(GuildUserType userType)
  {
    StartCoroutine(IEStartOpenAction(userType));
  }

  private IEnumerator IEStartOpenAction(GuildUserType userType)
  {
    // Both branches raise the same close event; user types not listed here get no close event and
    // no window, but still go through the InputBreaker and attendance steps.
    switch(userType)
    {
      case GuildUserType.NoMember:
        EventGenerator.instance.UpdateMainLobbyCloseForGuildButtonEvent();
        break;

      case GuildUserType.Member:
      case GuildUserType.Master:
      case GuildUserType.VisitMember:
        EventGenerator.instance.UpdateMainLobbyCloseForGuildButtonEvent();
        break;
    }

    // WaitForSeconds uses scaled time, so these 0.1 s pauses stretch or stop with Time.timeScale.
    yield return new WaitForSeconds(0.1f);
    switch(userType)
    {
      case GuildUserType.NoMember:
        EventGenerator.instance.UpdateGuildDirectingEvent();
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildNoMemberGUI);
        GUIManager.instance.OpenWindow(WindowType.GuildNoMemberGUI);

        // Extra pause for the no-member window; the window fetched afterwards is not used.
        yield return new WaitForSeconds(0.1f);
        GUIManager.instance.GetWindow(WindowType.GuildNoMemberGUI);
        break;

      case GuildUserType.Member:
      case GuildUserType.Master:
      case GuildUserType.VisitMember:
        EventGenerator.instance.UpdateGuildDirectingEvent();
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildLobbyGUI);
        GUIManager.instance.OpenWindow(WindowType.GuildLobbyGUI);
        break;
    }

    // InputBreaker stays open for one 0.1 s pause and is then closed.
    GUIManager.instance.OpenWindow(WindowType.InputBreaker);

    yield return new WaitForSeconds(0.1f);
    GUIManager.instance.CloseWindow(WindowType.InputBreaker);
    // The pending flag is cleared and its mark saved even when no lobby is open, so the reward
    // popup is skipped for a no-member screen.
    if(GuildSystemManager.instance.GetTodayAttendance)
    {
        GuildSystemManager.instance.SetGetTodayAttendance(false);
        GuildSystemManager.instance.SaveAttendanceNewMark();
        if(GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI))
        {
            GuildLobbyGUI lobbyGUI = GUIManager.instance.GetWindow(WindowType.GuildLobbyGUI) as GuildLobbyGUI;
            if(lobbyGUI != null)
            {
                // If a negative popup is showing, the reward popup waits for that popup's close
                // event instead of stacking on top of it.
                if(GUIManager.instance.IsOpen(WindowType.GuildNagativePopupGUI))
                {
                    GuildNagativeDirectPopupGUI popupgui = GUIManager.instance.GetWindow(WindowType.GuildNagativePopupGUI) as GuildNagativeDirectPopupGUI;
                    if(popupgui != null)
                    {
                        popupgui.OnCloseEvent += OnCloseNegativePopup;
                    }
                }
                else
                {
                    lobbyGUI.ShowAttendanceRewardGetPopup();
                }
            }
        }
    }
    else if(GUIManager.instance.IsOpen(WindowType.GuildNagativePopupGUI))
    {
      // Without today's reward, the attendance update likewise waits for an open negative popup to
      // close.
      GuildNagativeDirectPopupGUI popupgui = GUIManager.instance.GetWindow(WindowType.GuildNagativePopupGUI) as GuildNagativeDirectPopupGUI;
      if(popupgui != null)
      {
          popupgui.OnCloseEvent += OnCloseNegativePopupShowGuildAttendance;
      }
    }
    else
    {
        EventGenerator.instance.UpdateGuildAttedance();
    }

    // The object is removed after the sequence; the deferred handlers only use the GUI and event
    // managers.
    UtilFunc.Destroy(gameObject);
  }

  /// <summary>
  /// Unsubscribes first so the reward popup is shown once per subscription.
  /// </summary>
  private void OnCloseNegativePopup()
  {
    GuildNagativeDirectPopupGUI popupgui = GUIManager.instance.GetWindow(WindowType.GuildNagativePopupGUI) as GuildNagativeDirectPopupGUI;
    if(popupgui != null)
    {
      popupgui.OnCloseEvent -= OnCloseNegativePopup;
    }

    GuildLobbyGUI lobbyGUI = GUIManager.instance.GetWindow(WindowType.GuildLobbyGUI) as GuildLobbyGUI;
    if(lobbyGUI != null)
    {
      lobbyGUI.ShowAttendanceRewardGetPopup();
    }
  }

  /// <summary>
  /// Same self-removing pattern as OnCloseNegativePopup, but raises the attendance update.
  /// </summary>
  private void OnCloseNegativePopupShowGuildAttendance()
  {
    GuildNagativeDirectPopupGUI popupgui = GUIManager.instance.GetWindow(WindowType.GuildNagativePopupGUI) as GuildNagativeDirectPopupGUI;
    if(popupgui != null)
    {
      popupgui.OnCloseEvent -= OnCloseNegativePopupShowGuildAttendance;
    }

    EventGenerator.instance.UpdateGuildAttedance();
  }
}
