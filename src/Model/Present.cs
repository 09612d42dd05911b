using System;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    /// <summary>
    /// One present in the box: what it gives, who sent it and until when it can be received.
    /// </summary>
    public class Present
    {
        public Present(t_user_present_box row)
        {
            PresentId = row.id;
            PresentType = (PresentType)row.present_type;
            ResourcePair = new ResourcePair((ResourceType)row.resource_type, row.resource_id, row.amount);
            ReceiveDeadline = string.IsNullOrEmpty(row.limited_at) ? DateTime.MaxValue : DateTime.Parse(row.limited_at);
        }

        public int PresentId { get; private set; }
        public PresentType PresentType { get; private set; }
        public ResourcePair ResourcePair { get; private set; }

        /// <summary>No limited_at means it never expires.</summary>
        public DateTime ReceiveDeadline { get; private set; }

        /// <summary>The early-player bonus, shown with its own result popup.</summary>
        public bool IsSpecialPresent { get { return PresentType == PresentType.Early; } }
    }
}
