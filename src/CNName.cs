/*
 * Property attribute for fields and properties that carries a display name plus flags for a
 * save/load button and an enabled state.
 */
using System;
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
public class CNName : PropertyAttribute
{
    public bool showSaveLoadBtn;
    public string cnName = string.Empty;
    public bool enable = true;

    public CNName(string name, bool showSaveLoadBtn = false)
    {
        cnName = name;
        this.showSaveLoadBtn = showSaveLoadBtn;
    }
}
