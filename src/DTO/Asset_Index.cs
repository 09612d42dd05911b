/*
 * Asset list reply holding m_asset and m_asset_bundle arrays. It is declared as a class, unlike
 * most replies here, so it is passed by reference and both arrays start null.
 */
namespace DRADELOR.DTO
{
    public class Asset_Index :  IResponse 
    {
        public m_asset[] m_asset;
        public m_asset_bundle[] m_asset_bundle;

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
