/*
 * Holds one coin billing entry as values copied from its DTO; Update is private and runs only from
 * the constructor, so the values stay fixed after construction.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DRADELOR.DTO;
using DRADELOR.Master;
using SydaBex.Line.Response;
using UniRx;

namespace DRADELOR.Model
{
    public class BillingCoin
    {
        public BillingCoin(DTO.billing_coin billing_coin)
        {
            Update(billing_coin);
        }
        
        public int ID { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }
        public int AmountPaid { get; private set; }
        public int AmountFree { get; private set; }
        public int Price { get; private set; }
        
        public int CampaignType { get; private set; }

        /// <summary>
        /// Field-by-field copy with no checks or conversions.
        /// </summary>
        private void Update(DTO.billing_coin billing_coin)
        {
            ID = billing_coin.id;
            Title = billing_coin.title;
            Description = billing_coin.description;
            AmountPaid = billing_coin.amount_paid;
            AmountFree = billing_coin.amount_free;
            Price = billing_coin.price;
            CampaignType = billing_coin.campaign_type;
        }
    }
}
