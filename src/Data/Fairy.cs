using UnityEngine;

namespace Data
{
    /// <summary>
    /// A fairy by its id, with what its preset in the data asset says of it. An id of 0 or less is
    /// no fairy.
    /// </summary>
    public class Fairy
    {
        public int fairyId;

        public Fairy(int fairyId)
        {
            this.fairyId = fairyId;
        }

        FairyPreset preset
        {
            get { return RSProductionData.Get().fairyPresetDict[fairyId]; }
        }

        public GameObject modelPrefab
        {
            get { return preset.fairyPrefab; }
        }

        public string name
        {
            get { return Translate.T(preset.nameTK); }
        }

        public string rankName
        {
            get { return preset.fairyRank.ToString(); }
        }

        public string detailText
        {
            get { return Translate.T(preset.detailTK); }
        }

        public string descriptionText
        {
            get { return Translate.T(preset.descriptionTK); }
        }

        public string levelupDescription
        {
            get { return Translate.T(preset.levelupDescription); }
        }
    }
}
