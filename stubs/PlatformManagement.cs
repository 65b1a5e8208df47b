// Stand-in for the platform-management host program: the base class of its device extensions,
// its platform enums and event interfaces, and the device interfaces through which a device
// calls an extension. The device is not rebuilt: DeviceExtensionBase's commands are a plain
// state machine over ConnectionState and MeasurementState that calls the extension's device
// events as a device would.
using System;
using System.ComponentModel;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;

namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib
{
    public interface IConnectionDeviceEvents
    {
        int OnPlatformConnected();
        int OnPlatformDisconnected();
        int OnPlatformPlugged();
        int OnPlatformUnplugged();
    }

    public interface IMeasurementDeviceEvents
    {
        int OnPlatformMeasurementDataLost();
        int OnPlatformMeasurementStarted();
        int OnPlatformMeasurementStarting();
        int OnPlatformMeasurementStartingFailed();
        int OnPlatformMeasurementStopped();
    }
}

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    public enum PlatformType { PmTypeIPE }

    public enum ConnectionState { Disconnected, Connected }

    public enum MeasurementState { Stopped, Started, OnlineCalibration }

    [Flags]
    public enum Capabilities { None = 0, Measurement = 1, OnlineCalibration = 2 }

    public enum WizardPurpose { NewPlatform, EditPlatform }

    public interface IConnectionEvents
    {
        event EventHandler<EventArgs> PlatformConnected;
        event EventHandler<EventArgs> PlatformDisconnected;
        event EventHandler<EventArgs> PlatformPlugged;
        event EventHandler<EventArgs> PlatformUnplugged;
    }

    public interface IMeasurementEvents
    {
        event EventHandler<EventArgs> PlatformMeasurementDataLost;
        event EventHandler<EventArgs> PlatformMeasurementStarted;
        event EventHandler<EventArgs> PlatformMeasurementStarting;
        event EventHandler<EventArgs> PlatformMeasurementStartingFailed;
        event EventHandler<EventArgs> PlatformMeasurementStopped;
    }

    public interface IPlatformMeasurement : IConnectionEvents, IMeasurementEvents
    {
    }

    public abstract class DeviceExtensionBase
    {
        /// <summary>Read by the host's registration.</summary>
        [Browsable(false)]
        public Guid DeviceGuid { get { return GetDeviceGuid(); } }

        /// <summary>Read by the host's registration.</summary>
        [Browsable(false)]
        public int SubModuleNumber { get { return GetSubModuleNumber(); } }

        protected abstract Guid GetDeviceGuid();

        protected abstract int GetSubModuleNumber();

        public abstract PlatformType ProvidedPlatformType { get; }

        /// <summary>The host's own wizard pages: the stand-in has none.</summary>
        public virtual object[] ProvideWizardPages(WizardPurpose purpose, int commandID)
        {
            return new object[0];
        }

        [Browsable(false)]
        public virtual string TypeInternal { get { return Type.ToString(); } }

        [Browsable(false)]
        public virtual string ActiveVariableDescriptionInternal { get { return Convert.ToString(ActiveVariableDescription); } }

        public virtual int OnSingleDevicePropertyChanged(string devicePropertyName)
        {
            return 0;
        }

        public virtual int OnMultipleDevicePropertiesChanged(ref string[] devicePropertyNames)
        {
            return 0;
        }

        /// <summary>Has the property grid show the sender's property anew.</summary>
        protected void Update(object sender, string propertyName)
        {
            TypeDescriptor.Refresh(sender);
        }

        /// <summary>Raises the event with the extension as sender.</summary>
        protected int FireEvent(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            return 0;
        }

        public string Name { get; set; }

        [Browsable(false)]
        public string DisplayName { get; set; }

        [Browsable(false)]
        public string UniqueName { get; set; }

        [Browsable(false)]
        public bool IsAssignable { get; set; }

        [Browsable(false)]
        public Capabilities Capabilities { get { return Capabilities.Measurement | Capabilities.OnlineCalibration; } }

        [Browsable(false)]
        public PlatformType Type { get { return ProvidedPlatformType; } }

        [Browsable(false)]
        public object VariableDescriptions { get; set; }

        [Browsable(false)]
        public object ActiveVariableDescription { get; set; }

        [Browsable(false)]
        public ConnectionState ConnectionState { get; private set; }

        [Browsable(false)]
        public MeasurementState MeasurementState { get; private set; }

        private bool IsConnected { get { return ConnectionState == ConnectionState.Connected; } }

        private IConnectionDeviceEvents ConnectionEvents { get { return (IConnectionDeviceEvents)this; } }

        private IMeasurementDeviceEvents MeasurementEvents { get { return (IMeasurementDeviceEvents)this; } }

        public void Connect()
        {
            ConnectionState = ConnectionState.Connected;
            ConnectionEvents.OnPlatformConnected();
        }

        public void Disconnect()
        {
            ConnectionState = ConnectionState.Disconnected;
            MeasurementState = MeasurementState.Stopped;
            ConnectionEvents.OnPlatformDisconnected();
        }

        public bool CanStartMeasurement()
        {
            return IsConnected && MeasurementState == MeasurementState.Stopped;
        }

        public bool CanStopMeasurement()
        {
            return MeasurementState == MeasurementState.Started;
        }

        public void StartMeasurement()
        {
            MeasurementEvents.OnPlatformMeasurementStarting();
            if (IsConnected)
            {
                MeasurementState = MeasurementState.Started;
                MeasurementEvents.OnPlatformMeasurementStarted();
            }
            else
            {
                MeasurementEvents.OnPlatformMeasurementStartingFailed();
            }
        }

        public void StopMeasurement()
        {
            MeasurementState = MeasurementState.Stopped;
            MeasurementEvents.OnPlatformMeasurementStopped();
        }

        public bool CanStartOnlineCalibration()
        {
            return CanStartMeasurement();
        }

        public bool CanStopOnlineCalibration()
        {
            return MeasurementState == MeasurementState.OnlineCalibration;
        }

        public void StartOnlineCalibration()
        {
            if (CanStartOnlineCalibration())
            {
                MeasurementState = MeasurementState.OnlineCalibration;
            }
        }

        public void StopOnlineCalibration()
        {
            MeasurementState = MeasurementState.Stopped;
        }
    }
}
