/*
 * Picks an item id by weighted random choice, with one weight per item for each player index from
 * 1 to 4, taken from one of two tables. The positive weights for that index are laid end to end as
 * half-open ranges. A uniform number below their total then selects the range it falls in, and one
 * shared generator serves every pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class RaceItem
{
    public static Dictionary<int, int[]> itemList = new Dictionary<int,int[]>() 
    { 
	    {1, new int[]{0,3,15,13}},
		{2, new int[]{0,10,15,0}},
		{3, new int[]{0,15,15,5}},
	    {4, new int[]{0,10,10,25}},
	    {5, new int[]{1,3,6,9}},
	    {6, new int[]{5,10,11,8}},
	    {7, new int[]{3,5,15,25}},
	    {8, new int[]{5,5,5,5}},
	    {9, new int[]{30,8,5,0}},
	    {10, new int[]{20,15,5,0}},
	    {11, new int[]{25,8,5,0}}    
    };

    /// <summary>
    /// Same weights as itemList except item 10, which is zero everywhere, so this table never
    /// yields it.
    /// </summary>
    public static Dictionary<int, int[]> itemListNoShield = new Dictionary<int, int[]>() 
    {
        {1, new int[]{0,3,15,13}},
	    {2, new int[]{0,10,15,0}},
	    {3, new int[]{0,15,15,5}},
	    {4, new int[]{0,10,10,25}},
	    {5, new int[]{1,3,6,9}},
	    {6, new int[]{5,10,11,8}},
	    {7, new int[]{3,5,15,25}},
	    {8, new int[]{5,5,5,5}},
	    {9, new int[]{30,8,5,0}},
	    {10, new int[]{0,0,0,0}},
	    {11, new int[]{25,8,5,0}}
    };

    // One generator for every pick, so picks in the same moment don't share a seed.
    static Random random = new Random();

    /// <summary>
    /// playerIndex must be 1 to 4, or the weight lookup throws.
    /// </summary>
    public static int pickRaceItem(int playerIndex,bool haveShield = false)
    {
		int itemId = 0;
        var rangeDict = new Dictionary<int,int[]>();
        int maxRange = 0;
		
		if(haveShield){
			foreach(var itemProb in itemListNoShield){
				int weight = itemProb.Value[playerIndex-1];
				if(weight > 0){
					int tmpLastValue = maxRange;
					maxRange = maxRange + weight;
					// For playerIndex 1 in itemList: item 5 gets [0,1), item 6 [1,6), item 7
					// [6,9), item 8 [9,14), item 9 [14,44), item 10 [44,64) and item 11 [64,89).
					rangeDict.Add(itemProb.Key,new int[]{tmpLastValue,maxRange});
				}
		   }	
		}else{
			foreach(var itemProb in itemList){
				int weight = itemProb.Value[playerIndex-1];
				if(weight > 0){
					int tmpLastValue = maxRange;
					maxRange = maxRange + weight;
					rangeDict.Add(itemProb.Key,new int[]{tmpLastValue,maxRange});
				}
		   }
		}
        // The value lies in [0,maxRange), so it hits exactly one range; 50.0 of 89 picks item 10.
        double itemGet = random.NextDouble()*maxRange;
        rangeDict.ToList().ForEach( kvp =>{
            if(itemGet >= kvp.Value[0] && itemGet < kvp.Value[1]){
              itemId =  kvp.Key;
            }
        });
        return itemId;
    }
}
