/*
 * Declares the power-up master list under the name "powerup".
 */
using UnityEngine;

public class PowerUpMasterList : MasterList<PowerUpMasterList, PowerUpEntry>
{
    public PowerUpMasterList() : base("powerup") { }

}
