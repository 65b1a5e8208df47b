using System.Runtime.InteropServices;

using torneTec.InterfaceDefinitions.PlatformManagement;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// The IPE platform as automation clients see it.
    /// </summary>
    [ComVisible(true)]
    public interface IPmIPEPlatform
    {
        IPmCANInterfaceSelection InterfaceSelection { get; }
        IPmCANSettings CANSettings { get; }
        IPmCANbasedDAQSettings DAQSettings { get; }
        string Name { get; }
        string DisplayName { get; }
        string UniqueName { get; }
        bool IsAssignable { get; }
        ConnectionState ConnectionState { get; }
        Capabilities Capabilities { get; }
        PlatformType Type { get; }
        MeasurementState MeasurementState { get; }
        object VariableDescriptions { get; }
        object ActiveVariableDescription { get; }
        bool CanStartMeasurement();
        bool CanStopMeasurement();
        void StartMeasurement();
        void StopMeasurement();
        void Connect();
        void Disconnect();
        bool CanStartOnlineCalibration();
        bool CanStopOnlineCalibration();
        void StartOnlineCalibration();
        void StopOnlineCalibration();
    }

    /// <summary>
    /// The CAN channels attached to the machine and the one the platform uses.
    /// </summary>
    [ComVisible(true)]
    public interface IPmCANInterfaceSelection
    {
        string[] AvailableChannels { get; }
        string SelectedChannel { get; set; }
    }

    /// <summary>
    /// The bit-timing registers of the CAN controller.
    /// </summary>
    [ComVisible(true)]
    public interface IPmCANSettings
    {
        byte BTR0 { get; set; }
        byte BTR1 { get; set; }
    }

    /// <summary>
    /// The CAN messages that carry the ECU's process image.
    /// </summary>
    [ComVisible(true)]
    public interface IPmCANbasedDAQSettings
    {
        int FirstMessageIdentifier { get; set; }
        int NumberOfMessages { get; set; }
    }
}
