/*
 * Reply carrying only an EnemyInfo array next to the IResponse properties; in a default struct the
 * array is null.
 */
namespace DRADELOR.DTO
{
    public struct Arena_ListEnemy : IResponse
    {
        public EnemyInfo[] enemy_list;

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
