/*
 * Names the shutdown kinds; Suspend and Hibernate have negative values.
 */
namespace Jarf
{
    public enum ShutdownType
    {
        LogOff = 0,
        PowerOff = 8,
        Reboot = 2,
        Suspend = -1,
        Hibernate = -2
    }
}
