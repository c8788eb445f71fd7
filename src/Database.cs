using System.Collections.Generic;
using ApiJson;

/// <summary>
/// The server's game tables, from its database reply: what each fairy level takes to reach the
/// next, indexed by the current level minus one.
/// </summary>
public class Database
{
    public int[] fairyLevel_CountTable = new int[0];
    public int[] fairyLevel_CurrencyCostTable = new int[0];
    public int[] fairyLevel_UserLevelTable = new int[0];

    public void UpdateFairyLevels(List<Dictionary<string, object>> rows)
    {
        fairyLevel_CountTable = new int[rows.Count];
        fairyLevel_CurrencyCostTable = new int[rows.Count];
        fairyLevel_UserLevelTable = new int[rows.Count];
        for (int i = 0; i < rows.Count; i++)
        {
            fairyLevel_CountTable[i] = JsonObject.GetInt(rows[i], "copies");
            fairyLevel_CurrencyCostTable[i] = JsonObject.GetInt(rows[i], "coins");
            fairyLevel_UserLevelTable[i] = JsonObject.GetInt(rows[i], "userLevel");
        }
    }
}
