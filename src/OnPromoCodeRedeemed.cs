/*
 * Promo code redemption callback that carries a response string and an error string.
 */
using UnityEngine;

public delegate void OnPromoCodeRedeemed(string response, string error);
