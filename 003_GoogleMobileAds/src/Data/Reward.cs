namespace Data
{
    public class Reward
    {
        public int rewardTypeId;
        public int rewardValue1;

        public Reward(int rewardTypeId, int rewardValue)
        {
            this.rewardTypeId = rewardTypeId;
            this.rewardValue1 = rewardValue;
        }
    }
}
