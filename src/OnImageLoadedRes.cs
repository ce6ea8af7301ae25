/*
 * Callback that receives a success flag, a string and a Texture2D.
 */
using UnityEngine;

public delegate void OnImageLoadedRes(bool res, string str, Texture2D tex);
