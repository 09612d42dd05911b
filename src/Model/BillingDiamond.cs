/*
 * Wraps one diamond billing entry together with its store product info. For entries that carry
 * rewards, it also builds the UI settings used to show them as a pack. Update copies the DTO,
 * converts the Unix limit to a DateTime and creates PackUIParams only for packs. PackUIParams
 * parses HTML-style color strings through Unity's ColorUtility.
 */
using DRADELOR.DTO;
using SydaBex.Line.Response;
using UnityEngine;
using System;
using System.Linq;
namespace DRADELOR.Model
{
    public class BillingDiamond
    {
        
        /// <summary>
        /// Leaves every property at its default; the protected setters let a derived type fill
        /// them.
        /// </summary>
        public BillingDiamond()
        {
        }

        public BillingDiamond(DTO.billing_diamond billing_diamond ,ProductInfo product)
        {
            Product = product;
            Update(billing_diamond);
        }

        public int ID { get; protected set; }
        public string ProductId { get; protected set; }
        public string Title { get; protected set; }
        public string Description { get; protected set; }
        public int AmountPaid { get; protected set; }
        public int AmountFree { get; protected set; }
        public int CampaignType { get; protected set; }
        public int Enable { get; protected set; }
        public ResourcePair[] Reward { get; protected set; }
        public ProductInfo Product { get; protected set; }
        /// <summary>
        /// Holds a default DateTime when the DTO limit is 0.
        /// </summary>
        public DateTime Limit { get; private set; }
        /// <summary>
        /// Stays null unless IsPack is true.
        /// </summary>
        public PackUIParams packParams { get;private set; }
        public bool IsPack{get;private set;}


        private void Update(DTO.billing_diamond billing_diamond)
        {
            ID = billing_diamond.id;
            ProductId = billing_diamond.product_id;
            Title = billing_diamond.title;
            Description = billing_diamond.description;
            AmountPaid = billing_diamond.amount_paid;
            AmountFree = billing_diamond.amount_free;
            CampaignType = billing_diamond.campaign_type;
            Enable = billing_diamond.enable;
            Reward = billing_diamond.reward;
            // A pack is any entry whose reward array is non-null and has at least one element;
            // null and empty both count as not a pack.
            IsPack = billing_diamond.reward != null && billing_diamond.reward.Any();
            Limit = billing_diamond.limit != 0 ? TimeEx.UnixTimeToDateTime(billing_diamond.limit) : new DateTime();
            
            if(IsPack)
            {
                packParams = new PackUIParams(
                    billing_diamond.confirm_text_size,
                    billing_diamond.confirm_text_color ,
                    billing_diamond.confirm_text_out_line,
                    billing_diamond.confirm_title,
                    billing_diamond.confirm_text
                );
            }
        }
    }

    public class PackUIParams{

        public PackUIParams(
            int fontSize,
            string fontColor,
            string outlineColor,
            string title,
            string message
        ){
            FontSize = fontSize;
            Color color;
            // A failed parse only logs an error; construction goes on and stores whatever
            // TryParseHtmlString wrote to color.
            if (!ColorUtility.TryParseHtmlString(fontColor,out color)) {
                Debug.LogError("フォントカラーの解析に失敗しました。");
            }
            FontColor = color;
            if (!ColorUtility.TryParseHtmlString(outlineColor,out color)) {
                Debug.LogError("フォントカラーの解析に失敗しました。");
            }
            OutlineColor = color;
            HeaderMessage = title;
            FooterMessage = message;
        }

        public int FontSize{get;private set;}
        public Color FontColor{get;private set;}
        public Color OutlineColor{get;private set;}
        public string HeaderMessage{get;private set;}
        public string FooterMessage{get;private set;}
    }
}
