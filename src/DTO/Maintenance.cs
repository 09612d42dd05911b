/*
 * Maintenance reply, declared as a class, that adds a MaintenanceInfo record to the IResponse
 * properties; maintenance_info is null until assigned.
 */
using System;

namespace DRADELOR.DTO
{
    public class Maintenance : IResponse
    {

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

        public MaintenanceInfo maintenance_info;



        /// <summary>
        /// Holds a default description, three locale-suffixed variants, and start_at and end_at as
        /// raw strings; nothing here parses them into dates.
        /// </summary>
        [Serializable]
        public class MaintenanceInfo
        {
            public string description;
            public string description_zh_HK;
            public string description_zh_TW;
            public string description_th_TH;
            public string start_at;
            public string end_at;
        }
    }
}
