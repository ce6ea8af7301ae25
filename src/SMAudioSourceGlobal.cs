/*
 * Supplies the base SMAudioSource with its sound id by returning the public sndId field exactly as
 * it is set on the instance.
 */
using UnityEngine;

public class SMAudioSourceGlobal : SMAudioSource
{

    //--------------------------------------------------
    // Vars
    //--------------------------------------------------	

    public int sndId;

    //--------------------------------------------------
    // Getters & Setters
    //--------------------------------------------------	
    // Override methods

    protected override int getSndIdInt()
    {
        return sndId;
    }

}
