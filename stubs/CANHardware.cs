// Stand-in for the CAN hardware attached to the machine: the device is not rebuilt, this only
// holds the names of the attached CAN channels, which the example fills from its command line.
namespace torneTec.CAN
{
    public static class CANHardware
    {
        public static string[] AttachedChannels { get; set; } = new string[0];
    }
}
