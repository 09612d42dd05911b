namespace DRADELOR.Model
{
    /// <summary>The shop opened: its id and name, and what a refresh of its lineup costs.</summary>
    public class Shop
    {
        public Shop(int shopId, string shopName, ResourceType resetResourceType, int amountReset)
        {
            ShopId = shopId;
            ShopName = shopName;
            ResetResourceType = resetResourceType;
            AmountReset = amountReset;
        }

        public int ShopId { get; private set; }
        public string ShopName { get; private set; }
        public ResourceType ResetResourceType { get; private set; }
        public int AmountReset { get; private set; }
    }
}
