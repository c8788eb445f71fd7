/*
 * Fetches the server's database in one call and applies it to data already loaded on the client.
 * Character and achievement rows are matched by id to the presets in RSProductionData and updated
 * in place, and the fairy level list is handed to Game.database. The reply's API address is then
 * compared with the stored one. Maintenance and expired-version errors go to the caller's
 * handlers, and all other errors go to APIBase.
 */
namespace API.Database
{
    using System;
    using System.Collections.Generic;
    using MiniJSON;
    using ApiJson;

    /// <summary>
    /// The server's database rows, which update the character and achievement presets and the
    /// fairy level table of Game.database. The reply
    /// also names the API address to use; when it differs from the one in use, the address is
    /// taken and onComplete gets false, so that the caller asks again there.
    /// </summary>
    public class GetAll : APIBase
    {
        Action<bool> onComplete;
        Action<string> onMaintenance;
        Action<string> onVersionExpired;

        public GetAll(Action<bool> onComplete, Action<string> onMaintenance, Action<string> onVersionExpired)
        {
            this.onComplete = onComplete;
            this.onMaintenance = onMaintenance;
            this.onVersionExpired = onVersionExpired;
        }

        protected override string GetApiPath()
        {
            return "/database/getall";
        }

        protected override void OnAPICallback(string apiResult)
        {
            RSProductionData productionData = RSProductionData.Get();
            Dictionary<string, object> dataJson = Json.Deserialize(apiResult) as Dictionary<string, object>;

            // A row whose id has no loaded preset is skipped. Server rows only update existing
            // presets and never add new ones.
            foreach (Dictionary<string, object> row in JsonObject.GetList(dataJson, "characters"))
            {
                DatabaseApi.CharacterData characterData = new DatabaseApi.CharacterData(row);
                CharacterSettingPreset preset;
                if (productionData.characterSettingPresetDict.TryGetValue(characterData.characterId, out preset))
                {
                    preset.UpdateDataFromServer(characterData);
                }
            }
            foreach (Dictionary<string, object> row in JsonObject.GetList(dataJson, "achievements"))
            {
                DatabaseApi.AchievementData achievementData = new DatabaseApi.AchievementData(row);
                AchievementPreset preset;
                if (productionData.achievementPresetDict.TryGetValue(achievementData.achievementId, out preset))
                {
                    preset.UpdateDataFromServer(achievementData);
                }
            }
            // The raw list of rows is passed on unparsed, so Game.database decides how each fairy
            // level row is read.
            Game.database.UpdateFairyLevels(JsonObject.GetList(dataJson, "fairyLevels"));

            string apiServerAddress = JsonObject.GetString(dataJson, "apiServerAddress");
            // A missing or empty address counts as the same, so the stored address is kept and
            // onComplete gets true. For example, if the stored address is "a" and the reply says
            // "b", the stored address becomes "b" and onComplete gets false.
            bool sameApiAddress = string.IsNullOrEmpty(apiServerAddress) || apiServerAddress == productionData.apiServerAddress;
            if (!sameApiAddress)
            {
                productionData.apiServerAddress = apiServerAddress;
            }
            onComplete(sameApiAddress);
        }

        protected override void OnAPICallbackException(int errorCode, string message, object errorObject)
        {
            // For these two codes the error object is cast to string, so the server must send text
            // there.
            if (errorCode == MAINTENANCE) onMaintenance((string)errorObject);
            else if (errorCode == VERSION_EXPIRED) onVersionExpired((string)errorObject);
            else base.OnAPICallbackException(errorCode, message, errorObject);
        }
    }
}
