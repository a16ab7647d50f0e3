/*
 * Base window for option tabs; tabPageType reports Max unless overridden.
 */
using UnityEngine;

public class OptionSubTabPage : WindowGUI
{
    public virtual OptionTabPageType tabPageType { get { return OptionTabPageType.Max; } }
}
