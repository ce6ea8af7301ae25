/*
 * Reads a power-up row with up to MaxCount levels, each with its own soft cash and hard cash
 * price.
 */
using UnityEngine;
using System.Collections;

public class PowerUpEntry : MasterListEntry
{
    public PowerUpTypes Type;
    public int MaxCount = 5;
	public int[] PriceSoftCash;
	public int[] PriceHardCash;

    public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);

        if (ht.ContainsKey("Type"))
        {
            Type = (PowerUpTypes)System.Convert.ToInt32(ht["Type"]);
        }

		// The arrays are rebuilt with MaxCount slots on every call. Keys are one-based, so
		// PriceSoftCash1 fills index 0 and PriceSoftCash5 fills index 4.
		PriceSoftCash = new int[MaxCount];
		PriceHardCash = new int[MaxCount];
		for(int index = 0; index < MaxCount; index++)
		{
			string softKey = "PriceSoftCash" + (index+1);
			string hardKey = "PriceHardCash" + (index+1);

			if(ht.ContainsKey(softKey))
			{
				PriceSoftCash [index] = System.Convert.ToInt32(ht[softKey]);
			}

			if(ht.ContainsKey(hardKey))
			{
				PriceHardCash [index] = System.Convert.ToInt32(ht[hardKey]);
			}

			// A level with neither price is only logged, and the log shows the zero-based index.
			if(PriceSoftCash [index] <= 0 && PriceHardCash [index] <= 0)
			{
				Debug.Log("No price for power up  level: " + index);
			}
		}

	}
}
