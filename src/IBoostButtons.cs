/*
 * Contract for receiving boost purchase requests, each identified by a string id.
 */
using UnityEngine;

public interface IBoostButtons
{
    void OnPurchaseBoost(string id);
}
