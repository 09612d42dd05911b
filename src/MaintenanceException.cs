using System;

namespace DRADELOR {
    /// <summary>Reply status 201: the server is under maintenance; the message is the maintenance notice.</summary>
    public class MaintenanceException : Exception {
        public MaintenanceException(DTO.Maintenance.MaintenanceInfo info)
            : base(info == null ? "maintenance" : info.description + (string.IsNullOrEmpty(info.start_at) ? "" : "\n" + info.start_at + " - " + info.end_at)) {
        }
    }
}
