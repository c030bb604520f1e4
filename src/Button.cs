/*
 * Declares three callback signatures: click and press take nothing, active takes a bool.
 */
using UnityEngine;

public delegate void Delegate_ButtonClick();
public delegate void Delegate_ButtonPress();
public delegate void Delegate_ButtonActive(bool isActive);
