/*
 * Outcomes that a completed download can report: succeeded, failed or aborted.
 */
namespace NationalInstruments.PackageManagement.Store.Models
{
    public enum AnalyticsDownloadCompletedStatus
    {
        Succeeded,

        Failed,

        Aborted,
    }
}
