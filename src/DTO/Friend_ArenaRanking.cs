/*
 * Friend arena ranking reply: RankingInfo entries of the same type Arena_Ranking uses, plus a
 * total_friend integer, next to the IResponse properties.
 */
namespace DRADELOR.DTO
{
    public struct Friend_ArenaRanking : IResponse
    {
        public RankingInfo[] ranking;
        public int total_friend;

        #region IResponse Members

        public int res_status
        {
            get;
            set;
        }

        public int sv
        {
            get;
            set;
        }

        public string err_msg
        {
            get;
            set;
        }

        public int now
        {
            get;
            set;
        }

        #endregion
    }
}
