/*
 * Declares a WindowGUI subclass that adds no members of its own.
 */
using UnityEngine;

public class ServerWaitingGUI : WindowGUI
{
}
