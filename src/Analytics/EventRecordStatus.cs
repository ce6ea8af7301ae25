/*
 * Event recording outcomes: Failed is zero, and the later members count upward from one.
 */
namespace Analytics
{
    public enum EventRecordStatus : int
    {
        Failed = 0,
        Recorded,
        UniqueCountExceeded,
        ParamsCountExceeded,
        LogCountExceeded,
        LoggingDelayed
    }
}
