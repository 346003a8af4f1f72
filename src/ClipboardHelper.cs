/*
 * Reads and writes the system clipboard text through Unity's GUIUtility copy buffer.
 */
using UnityEngine;

public class ClipboardHelper
{
    public static string clipBoard
    {
        get { return GUIUtility.systemCopyBuffer; }
        set { GUIUtility.systemCopyBuffer = value; }
    }
}
