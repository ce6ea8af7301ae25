/*
 * Callback that receives a boolean result and a Hashtable payload.
 */
using System.Collections;

public delegate void OnKonCmdRes(bool res, Hashtable ht);
