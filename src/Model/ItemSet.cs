namespace DRADELOR.Model
{
    /// <summary>How many of one item to use at once.</summary>
    public struct ItemSet
    {
        public ItemSet(int itemId, int amount)
        {
            this.itemId = itemId;
            this.amount = amount;
        }

        public int itemId;
        public int amount;
    }
}
