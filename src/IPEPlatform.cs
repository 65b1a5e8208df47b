/*
 * Extends DeviceExtensionBase into an IPE platform that carries three CAN configuration objects:
 * the interface selection, the CAN settings with their BTR0 and BTR1 values, and the CAN-based DAQ
 * settings. The constructor creates these objects once. The same instances are then shown in the
 * property grid, put at the front of the wizard page list, and returned through automation.
 * Device-property change notifications go through a name mapping before any grid refresh, and nine
 * On... methods raise the matching events through the inherited FireEvent. The explicit
 * IPmIPEPlatform members are the COM-visible automation surface. Each one first asks m_STAInvoker
 * whether the call must be marshaled and, if so, sends itself through a delegate. Otherwise it
 * runs the class or base member inside an AutomationFlag scope.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.PlatformManagement.Automation;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.Common.Automation;

using torneTec.PlatformObjects.CAN;


namespace torneTec.PlatformObjects
{
    /// <summary>
    /// This class describes a platform's functionality and interface.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmIPEPlatform))]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class IPEPlatform : DeviceExtensionBase,
                                  IPmIPEPlatform,
                                  IPlatformMeasurement,
                                  IConnectionEvents,
                                  IMeasurementEvents,
                                  torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IConnectionDeviceEvents,
                                  torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMeasurementDeviceEvents
    {
        #region Constructor

        /// <summary>
        /// Creates the three CAN configuration objects, each given this instance. No other shown
        /// code assigns these fields, so the grid, the wizard pages and automation all work on
        /// these same objects for the platform's lifetime.
        /// </summary>
        public IPEPlatform()
        {

            // The objects receive this before the constructor body has finished. Field
            // initializers such as m_STAInvoker have already run by this point.
            m_CANInterfaceSelection = new torneTec.PlatformObjects.CAN.PmCANInterfaceSelection(this);
            m_CANSettings = new torneTec.PlatformObjects.CAN.PmCANSettings(this);
            m_CANbasedDAQSettings = new torneTec.PlatformObjects.CAN.PmCANbasedDAQSettings(this);
        }
        #endregion

        #region Interface overrides

        /// <summary>
        /// Builds a new Guid from the same constant string on every call, so callers always get
        /// equal values. Changing the string changes the identity reported for this device type.
        /// </summary>
        protected override Guid GetDeviceGuid() 
        { 
            return new Guid("63172CDB-2577-4395-AE88-5E6C984A6C76");
        }

        /// <summary>
        /// Gets the type of the platform
        /// </summary>
        [Browsable(false)]
        public override PlatformType ProvidedPlatformType
        {
            // A fixed answer; no instance state affects the reported platform type.
            get { return PlatformType.PmTypeIPE; }
        }


        /// <summary>
        /// To be implemented by a deriving class. Should return the independant 
        /// submodule number. The number needs to be unique per library (i.e. 
        /// NOT per device extension but per library). The number must be within 
        /// the range frim low to high using the constants e.g. SubModuleRange.GUI.Low and SubModuleRange.GUI.High
        /// representing the range for GUI Sub-Modules.
        /// </summary>
        protected override int GetSubModuleNumber()
        {
            // Returned unchanged for every instance, so all IPE platforms in a process report this
            // same submodule number.
            return 70;
        }

        #endregion

        #region Wizard Support
        
        /// <summary>
        /// All three fields are created once in the constructor and read by the property-grid,
        /// wizard and automation members. The wizard pages built in ProvideWizardPages receive
        /// these same objects.
        /// </summary>
        private PmCANInterfaceSelection m_CANInterfaceSelection;
        /// <summary>
        /// The BTR wizard page gets BTR0 and BTR1 as read from this object at the moment the pages
        /// are built.
        /// </summary>
        private PmCANSettings m_CANSettings;
        private PmCANbasedDAQSettings m_CANbasedDAQSettings;



        #region IPlatformData interface implementation

        /// <summary>
        /// Refreshes the available channels and the current selection on every read, then returns
        /// the shared selection object. Both public selection properties and the automation
        /// InterfaceSelection getter reach it through here, so each of those reads triggers a
        /// refresh.
        /// </summary>
        PmCANInterfaceSelection GetCANInterfaceSelection() 
        { 
            m_CANInterfaceSelection.UpdateAvailableChannelsAndCurrentSelection();
            return m_CANInterfaceSelection;
        }

        #endregion

        /// <summary>
        /// Returns the two CAN pages first, followed by every base-class page in its original
        /// order. Purpose and commandID go only to the base call, so the CAN pages are added for
        /// every purpose. Example: if the base returns three pages, the result has five, with base
        /// pages 0, 1 and 2 at indices 2, 3 and 4.
        /// </summary>
        public override object[] ProvideWizardPages(WizardPurpose Purpose, int commandID)
        {
            object[] basePages = base.ProvideWizardPages(Purpose, commandID);
            object[] wizardPages = new object[basePages.Length + 2];

            // DSCANInterfaceSelectionWizardPage
            torneTec.PlatformObjects.CAN.DSCANInterfaceSelectionWizardPage canInterfaceSelectionPage =
            new torneTec.PlatformObjects.CAN.DSCANInterfaceSelectionWizardPage(m_CANInterfaceSelection);

            // BTR-Settings
            torneTec.PlatformObjects.CAN.DSCANSettingsBTRWizardPage btrCANSettingsPage =
            new torneTec.PlatformObjects.CAN.DSCANSettingsBTRWizardPage(new torneTec.PlatformObjects.CAN.BTRPropertiesData(m_CANSettings,
                                                           m_CANSettings.BTR0,
                                                           m_CANSettings.BTR1));
            // The interface selection page was given the field directly rather than
            // GetCANInterfaceSelection, so building the pages does not refresh the available
            // channels.
            wizardPages[0] = canInterfaceSelectionPage;
            // BTR0 and BTR1 were read from m_CANSettings when the data object was constructed
            // above. The settings object itself was passed along with them.
            wizardPages[1] = btrCANSettingsPage;


            // Starting at 2 skips the two CAN slots, and the loop copies exactly basePages.Length
            // entries. An empty base array therefore yields just the two CAN pages.
            for (int pageIndex = 2; pageIndex < wizardPages.Length; pageIndex++)
            {
                // pageIndex - 2 maps the shifted target slot back to its base index; for example,
                // slot 4 takes basePages[2].
                wizardPages[pageIndex] = basePages[pageIndex - 2];
            }
            return wizardPages;
        }
    
        #endregion

        #region PropertyGrid

        /// <summary>
        /// This property overrides the property in the base class to set its
        /// visibility to TRUE.
        /// </summary>
        [Browsable(true)]
        public override string TypeInternal
        {
            get { return base.TypeInternal; }
        }

        /// <summary>
        /// This property overrides the property in the base class to set its
        /// visibility to TRUE.
        /// </summary>
        [Browsable(true)]
        public override string ActiveVariableDescriptionInternal
        {
            get { return base.ActiveVariableDescriptionInternal; }
        }



        /// <summary>
        /// A convenience method for accessing the unique interface object for the channel setting 
        /// of the attached CAN Module, which the current device decides to have in its 
        /// PropertyGrid.
        /// </summary>
        [Browsable(false)]
        public PmCANInterfaceSelection InterfaceSelection
        {
            // Hidden from the grid, but it still refreshes through GetCANInterfaceSelection. The
            // automation InterfaceSelection getter reads this property.
            get { return GetCANInterfaceSelection(); }
        }

        #region Channel Setting

        /// <summary>
        /// A convenience method for accessing the unique interface object for the channel setting 
        /// of the attached CAN Module, which the current device decides to have in its 
        /// PropertyGrid.
        /// </summary>
        [LocalizableCategoryAttribute("Category_CANInterfaceSelection_DisplayString", "torneTec.PlatformObjects.CAN.Resources.CanResources", "torneTec.PlatformBase", 29000),
        LocalizableDisplayNameAttribute("Property_CANInterfaceSelection_DisplayString", "torneTec.PlatformObjects.CAN.Resources.CanResources", "torneTec.PlatformBase"),
        LocalizableDescriptionAttribute("Property_CANInterfaceSelection_Description", "torneTec.PlatformObjects.CAN.Resources.CanResources", "torneTec.PlatformBase"),
        DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected),
        HelpID(50376706),
        Editor(typeof(PlatformObjects.UITypeEditors.DSCANInterfaceSelectionTypeEditor),
        typeof(System.Drawing.Design.UITypeEditor))]
        public PmCANInterfaceSelection InterfaceSelectionForPropertyGrid
        {
            // Returns the same object with the same refresh as InterfaceSelection. This variant
            // carries the category, display name, description, help ID and editor attributes the
            // grid uses, plus a dependency binding on ConnectionState.Disconnected.
            get { return GetCANInterfaceSelection(); }
        }
        #endregion //Channel Setting

        #region CAN Settings
        /// <summary>
        /// CAN settings of the attached CAN Module which the current device decides to have
        /// in its PropertyGrid.
        /// </summary>
        [LocalizableCategoryAttribute("Category_CANSettings_DisplayString", "torneTec.PlatformObjects.CAN.Resources.CanResources", "torneTec.PlatformBase", 28000)]
        public PmCANSettings CANSettings
        {
            // Returns the shared settings object without any refresh, unlike the interface
            // selection properties.
            get { return m_CANSettings; }
        }
        #endregion //CAN Settings

        #region CAN Measurements

        /// <summary>
        /// CANDAQ obtains ECU measurement data via CAN connection. Used to configure the CAN messages
        /// encoding the process image and CAN controller.
        /// </summary>
        [LocalizableCategoryAttribute("IDS_CATEGORY_DAQSETTINGS", "torneTec.PlatformObjects.CAN.Resources.CanBasedDaqResources", "torneTec.PlatformBase", 27000),
        TypeConverter(typeof(ExpandableObjectConverter))]
        public PmCANbasedDAQSettings DAQSettings
        {
            // ExpandableObjectConverter lets the property grid expand this object into its own
            // nested properties. The getter returns the shared instance without a refresh.
            get { return m_CANbasedDAQSettings; }
        }
        #endregion //CAN Measurements
        #endregion //PropertyGrid

        #region Platform update

        /// <summary>
        /// Update XGrid property after some code in the device extension 
        /// changes the data. Examples for InterfacePropertyNames:
        /// DeviceExtensionBase.NamePropertyName
        /// XGridElement.NamePropertyName
        /// IPlatformData.UseStateLEDsPropertyName.
        /// This function comes with the Wizard support.
        /// </summary>
        /// <param name="InterfacePropertyName"></param>
        public void UpdateXGridProperty(string InterfacePropertyName)
        {
            // Passes this instance and the given name to the inherited Update. Both
            // property-change handlers below call it once for each mapped name.
            Update(this, InterfacePropertyName);
        }

        /// <summary>
        /// Returns the interface property name for the corresponding device property names, if there's any
        /// </summary>
        /// <param name="DevicePropertyName">the name of a device property, e.g. 'm_DeviceMode'</param>
        /// <returns>name of corresponding interface's </returns>
        public string DevicePropertyNameToInterfacePropertyName(string DevicePropertyName)
        {
            // Every input, including null or an unknown name, yields the empty string. The
            // handlers below read that as no matching interface property.
            return "";   // no interface property for a device property
        }


        /// <summary>
        /// Monitors the device properties changed from outside (driver, device driver).
        /// It invokes an InterfacePropertyChanged only if one of the interface properties has
        /// a corresponding device property changed as well
        /// This function comes with the Wizard support.
        /// </summary>
        /// <param name="DevicePropertyName">the name of a device property, e.g. 'Microcontroller'</param>
        /// <returns>with 0</returns>
        public override int OnSingleDevicePropertyChanged(string DevicePropertyName)
        {
            string sInterfaceName;

            // get the interface property name, e.g. 'Microcontroller' to 'DeviceType'
            sInterfaceName = DevicePropertyNameToInterfacePropertyName(DevicePropertyName);

            // if there's anything to ask the device about, do it
            if ("" != sInterfaceName)
            {
                // Only a non-empty mapped name is forwarded to the grid update. The method returns
                // 0 whether or not an update ran.
                UpdateXGridProperty(sInterfaceName);
            }
            return 0;
        }


        /// <summary>
        /// Monitors the device properties changed from outside (driver, device driver).
        /// It invokes an InterfacePropertyChanged only if one of the interface properties has
        /// a corresponding device property changed as well
        /// This function comes with the Wizard support.
        /// </summary>
        /// <param name="DevicePropertyNames">names of the changed device properties</param>
        /// <returns>with 0</returns>
        public override int OnMultipleDevicePropertiesChanged(ref string[] DevicePropertyNames)
        {
            string sInterfaceName;
            // Each name is mapped and forwarded on its own, in array order. Duplicates are not
            // filtered, so a name listed twice would be forwarded twice. The array is passed by
            // ref but is not modified here.
            foreach (string sDeviceName in DevicePropertyNames)
            {
                // get appropriate interface property for the device property
                sInterfaceName = DevicePropertyNameToInterfacePropertyName(sDeviceName);

                if ("" != sInterfaceName)
                {
                    UpdateXGridProperty(sInterfaceName);
                }
            }
            // 0 is returned no matter how many names were forwarded, matching the single-property
            // handler.
            return 0;
        }
        #endregion //Platform update

        #region Events
		 #region IPlatformMeasurement Members

        /// <summary>
        /// Fired if the connection to the device is successfully established.
        /// </summary>
        public event EventHandler<EventArgs> PlatformConnected;

        /// <summary>
        /// Fired if the connection to the device is disconnected.
        /// </summary>
        public event EventHandler<EventArgs> PlatformDisconnected;

        /// <summary>
        /// Fired if the platform is plugged.
        /// </summary>
        public event EventHandler<EventArgs> PlatformPlugged;

        /// <summary>
        /// Fired if the platform is unplugged.
        /// </summary>
        public event EventHandler<EventArgs> PlatformUnplugged;

        /// <summary>
        /// Fired if data loss occured during online calibration or experiment.
        /// </summary>
        public event EventHandler<EventArgs> PlatformMeasurementDataLost;

        /// <summary>
        /// Fired if the measurement has been started.
        /// </summary>
        public event EventHandler<EventArgs> PlatformMeasurementStarted;

        /// <summary>
        /// Fired if the measurement is about to start
        /// </summary>
        public event EventHandler<EventArgs> PlatformMeasurementStarting;

        /// <summary>
        /// Fired if the measurement start failed.
        /// </summary>
        public event EventHandler<EventArgs> PlatformMeasurementStartingFailed;

        /// <summary>
        /// Fired if the measurement has been stopped.
        /// </summary>
        public event EventHandler<EventArgs> PlatformMeasurementStopped;
	#endregion
        #region FireEvents...

        /// <summary>
        /// Passes the event's current delegate to the inherited FireEvent and returns its result
        /// unchanged; the delegate is null when nothing has subscribed. The other eight On...
        /// methods below follow the same pattern for their own events.
        /// </summary>
        public int OnPlatformConnected()
        {
            return FireEvent(PlatformConnected);
        }

        public int OnPlatformDisconnected()
        {
            return FireEvent(PlatformDisconnected);
        }

        public int OnPlatformPlugged()
        {
            return FireEvent(PlatformPlugged);
        }

        public int OnPlatformUnplugged()
        {
            return FireEvent(PlatformUnplugged);
        }

        public int OnPlatformMeasurementDataLost()
        {
            return FireEvent(PlatformMeasurementDataLost);
        }

        public int OnPlatformMeasurementStarted()
        {
            return FireEvent(PlatformMeasurementStarted);
        }

        /// <summary>
        /// Starting, Started, StartingFailed and Stopped each map to their own event. This class
        /// does not check the order in which callers invoke these methods.
        /// </summary>
        public int OnPlatformMeasurementStarting()
        {
            return FireEvent(PlatformMeasurementStarting);
        }

        public int OnPlatformMeasurementStartingFailed()
        {
            return FireEvent(PlatformMeasurementStartingFailed);
        }

        public int OnPlatformMeasurementStopped()
        {
            return FireEvent(PlatformMeasurementStopped);
        }
        #endregion

        #endregion
		#region IPmIPEPlatform Members

		/// <summary>
		/// When m_STAInvoker reports that marshaling is required, the getter wraps itself in a
		/// delegate, runs it through m_STAInvoker.Call and returns the cast result. Otherwise it
		/// reads InterfaceSelection, which refreshes the channels, inside an AutomationFlag scope.
		/// The delegate is bound by method name, and C# names explicit implementations with the
		/// full interface name. The string must therefore match the interface's namespace and
		/// accessor name exactly, or CreateDelegate throws at run time.
		/// </summary>
		IPmCANInterfaceSelection torneTec.PlatformManagement.Automation.IPmIPEPlatform.InterfaceSelection
		{
			get 
			{
                // The marshaled branch returns straight after Call. The code below therefore runs
                // only on the path where InvokeRequired is false.
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<IPmCANInterfaceSelection>
                        callWrapper = (STAInvoker.STACallWrapper<IPmCANInterfaceSelection>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmCANInterfaceSelection>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_InterfaceSelection");
                    // Call returns object, so this cast must match the delegate's generic type
                    // argument.
                    return (IPmCANInterfaceSelection)m_STAInvoker.Call(callWrapper);
                }
                IPmCANInterfaceSelection result;
                // The using block disposes the flag when the read finishes or throws, so the
                // flag's lifetime covers exactly this one read.
                using (new AutomationFlag(true)) {
                    result = this.InterfaceSelection;
                }
                return result;
			}
		}

		/// <summary>
		/// Returns the shared CAN settings object through the same marshal-or-flag pattern; no
		/// refresh happens on this path.
		/// </summary>
		IPmCANSettings torneTec.PlatformManagement.Automation.IPmIPEPlatform.CANSettings
		{
			get 
			{
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<IPmCANSettings>
                        callWrapper = (STAInvoker.STACallWrapper<IPmCANSettings>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmCANSettings>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_CANSettings");
                    return (IPmCANSettings)m_STAInvoker.Call(callWrapper);
                }
                IPmCANSettings result;
                using (new AutomationFlag(true)) {
                    result = this.CANSettings;
                }
                return result;
			}
		}

		/// <summary>
		/// Same pattern for the DAQ settings object. The delegate string names get_DAQSettings, the
		/// compiler-generated accessor of this explicit property.
		/// </summary>
		IPmCANbasedDAQSettings torneTec.PlatformManagement.Automation.IPmIPEPlatform.DAQSettings
		{
			get 
			{
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<IPmCANbasedDAQSettings>
                        callWrapper = (STAInvoker.STACallWrapper<IPmCANbasedDAQSettings>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmCANbasedDAQSettings>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_DAQSettings");
                    return (IPmCANbasedDAQSettings)m_STAInvoker.Call(callWrapper);
                }
                IPmCANbasedDAQSettings result;
                using (new AutomationFlag(true)) {
                    result = this.DAQSettings;
                }
                return result;
			}
		}

		/// <summary>
		/// Reads Name through this, so an override in a derived class is honored. The same holds
		/// for the other property getters below.
		/// </summary>
		string torneTec.PlatformManagement.Automation.IPmIPEPlatform.Name
		{
			get 
			{
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<String>
                        callWrapper = (STAInvoker.STACallWrapper<String>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<String>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_Name");
                    return (String)m_STAInvoker.Call(callWrapper);
                }
                String result;
                using (new AutomationFlag(true)) {
                    result = this.Name;
                }
                return result;
			}
		}
		
		/// <summary>
		/// DisplayName and UniqueName use the same wrapper as Name; only the delegate string and
		/// the property read differ.
		/// </summary>
		string torneTec.PlatformManagement.Automation.IPmIPEPlatform.DisplayName
		{
			get 
			{
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<String>
                        callWrapper = (STAInvoker.STACallWrapper<String>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<String>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_DisplayName");
                    return (String)m_STAInvoker.Call(callWrapper);
                }
                String result;
                using (new AutomationFlag(true)) {
                    result = this.DisplayName;
                }
                return result;
			}
		}

		string torneTec.PlatformManagement.Automation.IPmIPEPlatform.UniqueName
		{
			get 
			{
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<String>
                        callWrapper = (STAInvoker.STACallWrapper<String>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<String>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_UniqueName");
                    return (String)m_STAInvoker.Call(callWrapper);
                }
                String result;
                using (new AutomationFlag(true)) {
                    result = this.UniqueName;
                }
                return result;
			}
		}

		/// <summary>
		/// On the marshaled path, the Boolean cast unboxes the object returned by Call. A result of
		/// any other type would throw InvalidCastException.
		/// </summary>
		bool torneTec.PlatformManagement.Automation.IPmIPEPlatform.IsAssignable
		{
			get 
			{
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<Boolean>
                        callWrapper = (STAInvoker.STACallWrapper<Boolean>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<Boolean>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_IsAssignable");
                    return (Boolean)m_STAInvoker.Call(callWrapper);
                }
                Boolean result;
                using (new AutomationFlag(true)) {
                    result = this.IsAssignable;
                }
                return result;
			}
		}

		/// <summary>
		/// Inside an explicit member, this.ConnectionState resolves to the class's public member
		/// rather than to this explicit implementation, so the getter does not call itself.
		/// </summary>
		ConnectionState torneTec.PlatformManagement.Automation.IPmIPEPlatform.ConnectionState
		{
			get 
			{
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<ConnectionState>
                        callWrapper = (STAInvoker.STACallWrapper<ConnectionState>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ConnectionState>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_ConnectionState");
                    return (ConnectionState)m_STAInvoker.Call(callWrapper);
                }
                ConnectionState result;
                using (new AutomationFlag(true)) {
                    result = this.ConnectionState;
                }
                return result;
			}
		}

		Capabilities torneTec.PlatformManagement.Automation.IPmIPEPlatform.Capabilities
		{
			get
            {
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<Capabilities>
                        callWrapper = (STAInvoker.STACallWrapper<Capabilities>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<Capabilities>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_Capabilities");
                    return (Capabilities)m_STAInvoker.Call(callWrapper);
                }
                Capabilities result;
                using (new AutomationFlag(true)) {
                    result = this.Capabilities;
                }
                return result;
            }
		}

		/// <summary>
		/// this.Type reads the class's Type member, which is a separate member from the
		/// ProvidedPlatformType override above.
		/// </summary>
		PlatformType torneTec.PlatformManagement.Automation.IPmIPEPlatform.Type
		{
			get 
			{
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<PlatformType>
                        callWrapper = (STAInvoker.STACallWrapper<PlatformType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<PlatformType>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_Type");
                    return (PlatformType)m_STAInvoker.Call(callWrapper);
                }
                PlatformType result;
                using (new AutomationFlag(true)) {
                    result = this.Type;
                }
                return result;
			}
		}

		MeasurementState torneTec.PlatformManagement.Automation.IPmIPEPlatform.MeasurementState
		{
			get 
			{
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<MeasurementState>
                        callWrapper = (STAInvoker.STACallWrapper<MeasurementState>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<MeasurementState>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_MeasurementState");
                    return (MeasurementState)m_STAInvoker.Call(callWrapper);
                }
                MeasurementState result;
                using (new AutomationFlag(true)) {
                    result = this.MeasurementState;
                }
                return result;
			}
		}

		/// <summary>
		/// The property is typed as object, so the marshaled result is returned without a cast.
		/// </summary>
		object torneTec.PlatformManagement.Automation.IPmIPEPlatform.VariableDescriptions
		{
			get 
			{
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<object>
                        callWrapper = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_VariableDescriptions");
                    return m_STAInvoker.Call(callWrapper);
                }
                object result;
                using (new AutomationFlag(true)) {
                    result = this.VariableDescriptions;
                }
                return result;
			}
		}

		object torneTec.PlatformManagement.Automation.IPmIPEPlatform.ActiveVariableDescription
		{
			get 
			{
                if (m_STAInvoker.InvokeRequired) {
                    STAInvoker.STACallWrapper<object>
                        callWrapper = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.get_ActiveVariableDescription");
                    return m_STAInvoker.Call(callWrapper);
                }
                object result;
                using (new AutomationFlag(true)) {
                    result = this.ActiveVariableDescription;
                }
                return result;
			}
		}

		/// <summary>
		/// Calls base.CanStartMeasurement non-virtually, so an override in a class deriving from
		/// IPEPlatform is bypassed on this path. The property getters above read through this
		/// instead.
		/// </summary>
		bool torneTec.PlatformManagement.Automation.IPmIPEPlatform.CanStartMeasurement()
		{
            if (m_STAInvoker.InvokeRequired) {
                STAInvoker.STACallWrapper<Boolean>
                    callWrapper = (STAInvoker.STACallWrapper<Boolean>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<Boolean>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.CanStartMeasurement");
                return (Boolean)m_STAInvoker.Call(callWrapper);
            }
            Boolean result;
            using (new AutomationFlag(true)) {
                result = base.CanStartMeasurement();
            }
            return result;
		}

		bool torneTec.PlatformManagement.Automation.IPmIPEPlatform.CanStopMeasurement()
		{
            if (m_STAInvoker.InvokeRequired) {
                STAInvoker.STACallWrapper<Boolean>
                    callWrapper = (STAInvoker.STACallWrapper<Boolean>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<Boolean>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.CanStopMeasurement");
                return (Boolean)m_STAInvoker.Call(callWrapper);
            }
            Boolean result;
            using (new AutomationFlag(true)) {
                result = base.CanStopMeasurement();
            }
            return result;
		}

		/// <summary>
		/// Void members use STACallWrapperVoid and must return right after Call. Without that
		/// return, StartMeasurement would run a second time on the calling thread.
		/// </summary>
		void torneTec.PlatformManagement.Automation.IPmIPEPlatform.StartMeasurement()
		{
            if (m_STAInvoker.InvokeRequired) {
                STAInvoker.STACallWrapperVoid
                    callWrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.StartMeasurement");
                m_STAInvoker.Call(callWrapper);
                return;
            }
            using (new AutomationFlag(true)) {
                base.StartMeasurement();
            }		
        }

		void torneTec.PlatformManagement.Automation.IPmIPEPlatform.StopMeasurement()
		{
            if (m_STAInvoker.InvokeRequired) {
                STAInvoker.STACallWrapperVoid
                    callWrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.StopMeasurement");
                m_STAInvoker.Call(callWrapper);
                return;
            }
            using (new AutomationFlag(true)) {
                base.StopMeasurement();
            }		
		}

		/// <summary>
		/// Connect and Disconnect follow the void pattern and call the base implementation directly
		/// inside the flag scope.
		/// </summary>
		void torneTec.PlatformManagement.Automation.IPmIPEPlatform.Connect()
		{
            if (m_STAInvoker.InvokeRequired) {
                STAInvoker.STACallWrapperVoid
                    callWrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.Connect");
                m_STAInvoker.Call(callWrapper);
                return;
            }
            using (new AutomationFlag(true)) {
                base.Connect();
            }		
		}

		void torneTec.PlatformManagement.Automation.IPmIPEPlatform.Disconnect()
		{
            if (m_STAInvoker.InvokeRequired) {
                STAInvoker.STACallWrapperVoid
                    callWrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.Disconnect");
                m_STAInvoker.Call(callWrapper);
                return;
            }
            using (new AutomationFlag(true)) {
                base.Disconnect();
            }
		}

		/// <summary>
		/// The online calibration queries and commands mirror the measurement ones: the same
		/// wrapper, base calls and flag scope.
		/// </summary>
		bool torneTec.PlatformManagement.Automation.IPmIPEPlatform.CanStartOnlineCalibration()
		{
            if (m_STAInvoker.InvokeRequired) {
                STAInvoker.STACallWrapper<Boolean>
                    callWrapper = (STAInvoker.STACallWrapper<Boolean>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<Boolean>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.CanStartOnlineCalibration");
                return (Boolean)m_STAInvoker.Call(callWrapper);
            }
            Boolean result;
            using (new AutomationFlag(true)) {
                result = base.CanStartOnlineCalibration();
            }
            return result;
		}

		bool torneTec.PlatformManagement.Automation.IPmIPEPlatform.CanStopOnlineCalibration()
		{
            if (m_STAInvoker.InvokeRequired) {
                STAInvoker.STACallWrapper<Boolean>
                    callWrapper = (STAInvoker.STACallWrapper<Boolean>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<Boolean>), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.CanStopOnlineCalibration");
                return (Boolean)m_STAInvoker.Call(callWrapper);
            }
            Boolean result;
            using (new AutomationFlag(true)) {
                result = base.CanStopOnlineCalibration();
            }
            return result;
		}

		void torneTec.PlatformManagement.Automation.IPmIPEPlatform.StartOnlineCalibration()
		{
            if (m_STAInvoker.InvokeRequired) {
                STAInvoker.STACallWrapperVoid
                    callWrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.StartOnlineCalibration");
                m_STAInvoker.Call(callWrapper);
                return;
            }
            using (new AutomationFlag(true)) {
                base.StartOnlineCalibration();
            }		
		}

		void torneTec.PlatformManagement.Automation.IPmIPEPlatform.StopOnlineCalibration()
		{
            if (m_STAInvoker.InvokeRequired) {
                STAInvoker.STACallWrapperVoid
                    callWrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmIPEPlatform.StopOnlineCalibration");
                m_STAInvoker.Call(callWrapper);
                return;
            }
            using (new AutomationFlag(true)) {
                base.StopOnlineCalibration();
            }		
		}

        /// <summary>
        /// Initialized inline, so it exists before the constructor body runs. Each platform
        /// instance has its own invoker, checked at the start of every explicit IPmIPEPlatform
        /// member.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

		#endregion
    }
}
