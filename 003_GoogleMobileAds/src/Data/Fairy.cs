using UnityEngine;

namespace Data
{
    public class Fairy
    {
        public int fairyId;

        public Fairy(int fairyId)
        {
            this.fairyId = fairyId;
        }

        public GameObject modelPrefab
        {
            get { return RSProductionData.Get().fairyPresetDict[fairyId].fairyPrefab; }
        }
    }
}
