using System;

namespace DRADELOR {
    /// <summary>The server has a newer master data version than the one loaded.</summary>
    public class MasterDataUpdateException : Exception {
        public MasterDataUpdateException() : base("master data update required") { }
    }
}
