/*
 * Wraps a gacha_result record, exposing the drawn resource as a ResourcePair and any item entries
 * as blueprints.
 */
using DRADELOR.DTO;
using System.Linq;
namespace DRADELOR.Model
{
    public class GachaResult
    {
        private readonly gacha_result originalData;
        public GachaResult(gacha_result gacha_result)
        {
            this.originalData = gacha_result;
        }

        public ResourcePair[] BluePrints { get { return originalData.item; } }

        public ResourcePair ResourcePair {
            get
            {
                // A new pair is built from the record's type, id and amount on each read.
                return new ResourcePair((ResourceType)originalData.resource_type,originalData.resource_id,originalData.amount);
            }
        }

        /// <summary>
        /// A null item array counts as no blueprints; an empty one does too.
        /// </summary>
        public bool IsBlueprint { get { if (this.BluePrints== null) {
                    return false;
                } return this.BluePrints.Any(); } }

    }
}
