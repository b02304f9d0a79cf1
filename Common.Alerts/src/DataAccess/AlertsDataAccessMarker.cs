/*
 * Holds an empty class in the data-access namespace.
 */
namespace Common.Alerts.DataAccess
{
    public class AlertsDataAccessMarker
    {
        public AlertsDataAccessMarker()
        {

        }
    }
}
