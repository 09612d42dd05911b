/*
 * Specializes the generic resource pair to the Parts type, exposing resource_id as item_id and
 * forwarding amount to the base.
 */
namespace DRADELOR.Model
{
    public class ItemPair : ResourcePair
    {
        public ItemPair(int item_id, int amount) : base(ResourceType.Parts, item_id, amount)
        {
        }

        public int item_id { get { return resource_id; } }
        public new int amount
        { 
            get { return base.amount; }
            set { base.amount = value; }
        }
    }
}
