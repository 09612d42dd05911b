/*
 * One gacha draw as the server sends it. Its resource is turned into a ResourcePair the first time
 * it is read, and that pair is kept for later reads.
 */
using DRADELOR.Model;

namespace DRADELOR.DTO
{
    public struct gacha_result
    {
        public readonly int group_id;
        public readonly int resource_id;
        public readonly int resource_type;
        public readonly int amount;
        public readonly int rare_flag;
        public readonly ResourcePair[] item;
        ResourcePair resourcePair;
        public ResourcePair ResourcePair
        {
            get
            {
                // On first read, the pair is built from resource_type cast to ResourceType, plus
                // resource_id and amount, and stored in the field.
                if (this.resourcePair == null)
                {
                    this.resourcePair = new ResourcePair((ResourceType)this.resource_type, this.resource_id, this.amount);
                }
                return this.resourcePair;
            }
        }
    }
}
