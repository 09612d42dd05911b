/*
 * Arena ranking reply: a RankingInfo array, the same element type Friend_ArenaRanking uses,
 * alongside the IResponse properties.
 */
namespace DRADELOR.DTO
{
    public struct Arena_Ranking : IResponse
    {
        public RankingInfo[] ranking;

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

        public int now
        {
            get;
            set;
        }

        public string err_msg
        {
            get;
            set;
        }

        #endregion
    }
}
