/*
 * xUnit tests that give each test a new IPEPlatform with the channels CAN1 and CAN2 attached. They
 * check its identity, its automation interface, its device-event callbacks, its wizard pages, its
 * property-grid descriptors and the range checks of its settings. Automation calls come from a
 * second thread while the test thread, which created the platform, pumps messages, so the tests
 * can see the calls carried back to the creating thread. Tests run one at a time because
 * CANHardware.AttachedChannels is one static list for the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using torneTec.CAN;
using torneTec.Common.Automation;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.CAN;
using Xunit;

// The attached CAN channels are one list for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlatformTests
{
    private readonly IPEPlatform m_Platform;

    public PlatformTests()
    {
        // This is set before the platform is created; the asserts that expect CAN1 as the first
        // selection rely on it.
        CANHardware.AttachedChannels = new[] { "CAN1", "CAN2" };
        // xUnit creates a new instance for each test, so no platform state carries over between
        // tests.
        m_Platform = new IPEPlatform();
    }

    [Fact]
    public void Loading_ReportsGuidTypeAndSubmodule()
    {
        Assert.Equal(new Guid("63172CDB-2577-4395-AE88-5E6C984A6C76"), m_Platform.DeviceGuid);
        Assert.Equal(PlatformType.PmTypeIPE, m_Platform.Type);
        Assert.Equal(70, m_Platform.SubModuleNumber);
    }

    [Fact]
    public void Automation_FromAnotherThread_RunsOnThePlatformThreadAndReturnsItsObjects()
    {
        // This is the test thread, which created the platform and is the thread automation calls
        // must reach.
        int platformThread = Thread.CurrentThread.ManagedThreadId;
        bool onPlatformThreadWithFlag = false;
        m_Platform.PlatformConnected += delegate
        {
            // This checks both that the call was carried to the creating thread and that
            // AutomationFlag was set while it ran.
            onPlatformThreadWithFlag = Thread.CurrentThread.ManagedThreadId == platformThread && AutomationFlag.IsSet;
        };
        IPmIPEPlatform automation = m_Platform;
        var objects = FromAutomationClient(() =>
        {
            automation.Connect();
            return Tuple.Create(automation.InterfaceSelection, automation.CANSettings, automation.DAQSettings, automation.ConnectionState);
        });
        Assert.True(onPlatformThreadWithFlag);
        // Once the call has ended, the flag on this thread is false again.
        Assert.False(AutomationFlag.IsSet);
        // Assert.Same checks identity, so automation must hand out the very objects the grid
        // shows, not copies or wrappers.
        Assert.Same(m_Platform.InterfaceSelectionForPropertyGrid, objects.Item1);
        Assert.Same(m_Platform.CANSettings, objects.Item2);
        Assert.Same(m_Platform.DAQSettings, objects.Item3);
        Assert.Equal(ConnectionState.Connected, objects.Item4);
    }

    [Fact]
    public void Automation_ConnectAndMeasurement_RaiseThePlatformEventsInOrder()
    {
        List<string> events = RecordEvents();
        IPmIPEPlatform automation = m_Platform;
        FromAutomationClient(() =>
        {
            automation.Connect();
            automation.StartMeasurement();
            automation.StopMeasurement();
            automation.Disconnect();
            return 0;
        });
        // The platform is connected, so starting gives Starting then Started, with no
        // StartingFailed.
        Assert.Equal(new[] { "PlatformConnected", "PlatformMeasurementStarting", "PlatformMeasurementStarted", "PlatformMeasurementStopped", "PlatformDisconnected" }, events);
    }

    [Fact]
    public void DeviceEvents_EachRaisesItsPlatformEvent()
    {
        List<string> events = RecordEvents();
        foreach (MethodInfo deviceEvent in typeof(IConnectionDeviceEvents).GetMethods().Concat(typeof(IMeasurementDeviceEvents).GetMethods()))
        {
            // Each callback takes no arguments and must return 0 and record its event name without
            // "On", so OnPlatformPlugged records PlatformPlugged.
            Assert.Equal(0, deviceEvent.Invoke(m_Platform, null));
            Assert.Equal(deviceEvent.Name.Substring("On".Length), events.Last());
        }
        // There are 4 connection and 5 measurement callbacks, so 9 means exactly one event per
        // call and no extras.
        Assert.Equal(9, events.Count);
    }

    [Fact]
    public void Wizard_GivesTheCANPagesFirst_BoundToThePlatformsObjects()
    {
        object[] pages = m_Platform.ProvideWizardPages(WizardPurpose.NewPlatform, 0);
        Assert.Equal(2, pages.Length);
        ListBox channels = (ListBox)Assert.IsType<DSCANInterfaceSelectionWizardPage>(pages[0]).Controls["Channels"];
        NumericUpDown btr0 = (NumericUpDown)Assert.IsType<DSCANSettingsBTRWizardPage>(pages[1]).Controls["BTR0"];
        Assert.Equal(new object[] { "CAN1", "CAN2" }, channels.Items.Cast<object>());
        Assert.Equal("CAN1", channels.SelectedItem);
        Assert.True(btr0.Hexadecimal);

        // Setting SelectedItem and Value from code raises the same change events a user edit
        // would, so the pages write through to the platform.
        channels.SelectedItem = "CAN2";
        btr0.Value = 0x13;
        Assert.Equal("CAN2", m_Platform.InterfaceSelection.SelectedChannel);
        // 0x13 is 19, set through the hexadecimal box.
        Assert.Equal(0x13, m_Platform.CANSettings.BTR0);
    }

    [Fact]
    public void PropertyGrid_InterfaceSelectionDropDown_SetsThePickedChannel()
    {
        // The lookup goes through TypeDescriptor as the grid does, so the property's attributes,
        // including its editor, apply.
        PropertyDescriptor property = TypeDescriptor.GetProperties(m_Platform)["InterfaceSelectionForPropertyGrid"];
        UITypeEditor editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
        object selection = property.GetValue(m_Platform);
        Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle());
        // PickingEditorService stands in for the grid and picks CAN2; EditValue must return the
        // same selection object it was given.
        Assert.Same(selection, editor.EditValue(null, new PickingEditorService("CAN2"), selection));
        // The converter shows the value's ToString, which for the selection is the selected
        // channel.
        Assert.Equal("CAN2", property.Converter.ConvertToString(property.GetValue(m_Platform)));
    }

    [Fact]
    public void PropertyGrid_CategoriesAndNamesComeFromTheResources()
    {
        PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(m_Platform);
        PropertyDescriptor selection = properties["InterfaceSelectionForPropertyGrid"];
        // These texts come from the resources, so changing the resx strings breaks these asserts.
        Assert.Equal("CAN interface", selection.Category);
        Assert.Equal("CAN channel", selection.DisplayName);
        Assert.Equal("The CAN channel through which the platform talks to the ECU.", selection.Description);
        Assert.Equal("CAN settings", properties["CANSettings"].Category);
        Assert.Equal("CAN-based DAQ settings", properties["DAQSettings"].Category);
        Assert.Equal("PmTypeIPE", properties["TypeInternal"].GetValue(m_Platform));
        Assert.True(properties["ActiveVariableDescriptionInternal"].IsBrowsable);
        Assert.False(properties["InterfaceSelection"].IsBrowsable);
    }

    [Fact]
    public void PropertyGrid_CANAndDAQSettingsExpand_AndEditsReachAutomation()
    {
        IPmIPEPlatform automation = m_Platform;
        // The cast to byte is needed because a descriptor's SetValue goes through reflection,
        // which does not convert a boxed int to a byte property.
        SetInGrid("CANSettings", "BTR1", (byte)0x14);
        SetInGrid("DAQSettings", "FirstMessageIdentifier", 0x200);
        SetInGrid("DAQSettings", "NumberOfMessages", 4);
        Assert.Equal(0x14, automation.CANSettings.BTR1);
        Assert.Equal(0x200, automation.DAQSettings.FirstMessageIdentifier);
        Assert.Equal(4, automation.DAQSettings.NumberOfMessages);
    }

    [Fact]
    public void DevicePropertyChanges_UpdateNothingAndReturnZero_WhileUpdateXGridPropertyRefreshes()
    {
        TypeDescriptor.GetProperties(m_Platform); // as the property grid does when it shows the platform
        int refreshes = 0;
        // Refreshed is static, so only refreshes of this platform are counted.
        RefreshEventHandler count = e => refreshes += e.ComponentChanged == m_Platform ? 1 : 0;
        TypeDescriptor.Refreshed += count;
        try
        {
            string[] names = { "m_DeviceMode", "Microcontroller" };
            Assert.Equal(0, m_Platform.OnSingleDevicePropertyChanged("m_DeviceMode"));
            Assert.Equal(0, m_Platform.OnMultipleDevicePropertiesChanged(ref names));
            Assert.Equal(0, refreshes);
            m_Platform.UpdateXGridProperty("CANSettings");
            Assert.Equal(1, refreshes);
        }
        finally
        {
            // Unsubscribing in finally keeps the static handler from outliving the test.
            TypeDescriptor.Refreshed -= count;
        }
    }

    [Fact]
    public void InterfaceSelection_KeepsFallsBackOrEmpties_AsChannelsComeAndGo()
    {
        m_Platform.InterfaceSelection.SelectedChannel = "CAN2";
        // CAN2 is still attached, so it stays selected.
        CANHardware.AttachedChannels = new[] { "CAN3", "CAN2" };
        Assert.Equal("CAN2", m_Platform.InterfaceSelection.SelectedChannel);
        // CAN2 is gone, so the selection falls back to the first attached channel, CAN4; no update
        // call is made, so reading the selection must pick up the new list itself.
        CANHardware.AttachedChannels = new[] { "CAN4", "CAN3" };
        Assert.Equal("CAN4", m_Platform.InterfaceSelection.SelectedChannel);
        CANHardware.AttachedChannels = new string[0];
        Assert.Null(m_Platform.InterfaceSelection.SelectedChannel);
        Assert.Empty(m_Platform.InterfaceSelection.AvailableChannels);
    }

    [Fact]
    public void OutOfRangeValues_AreRefusedAndChangeNothing()
    {
        Assert.Throws<ArgumentException>(() => m_Platform.InterfaceSelection.SelectedChannel = "CAN9");
        // The 256 is refused before anything reaches CANSettings, so BTR0 stays 0.
        Assert.Throws<ArgumentOutOfRangeException>(() => new BTRPropertiesData(m_Platform.CANSettings, 0, 0x1C).BTR0 = 256);
        Assert.Throws<ArgumentOutOfRangeException>(() => m_Platform.DAQSettings.FirstMessageIdentifier = 0x800);
        Assert.Throws<ArgumentOutOfRangeException>(() => m_Platform.DAQSettings.NumberOfMessages = 0);
        // Every refused value leaves the initial state: CAN1, BTR0 0, identifier 0, one message.
        Assert.Equal("CAN1", m_Platform.InterfaceSelection.SelectedChannel);
        Assert.Equal(0, m_Platform.CANSettings.BTR0);
        Assert.Equal(0, m_Platform.DAQSettings.FirstMessageIdentifier);
        Assert.Equal(1, m_Platform.DAQSettings.NumberOfMessages);
    }

    private List<string> RecordEvents()
    {
        List<string> events = new List<string>();
        foreach (EventInfo platformEvent in typeof(IPEPlatform).GetEvents())
        {
            platformEvent.AddEventHandler(m_Platform, new EventHandler<EventArgs>((sender, e) =>
            {
                Assert.Same(m_Platform, sender);
                // Since C# 5 each foreach iteration has its own platformEvent, so each handler
                // records its own event's name.
                events.Add(platformEvent.Name);
            }));
        }
        return events;
    }

    private void SetInGrid(string propertyName, string childName, object value)
    {
        PropertyDescriptor property = TypeDescriptor.GetProperties(m_Platform)[propertyName];
        object settings = property.GetValue(m_Platform);
        // This fails unless the property's converter expands it into child rows, as the grid needs
        // in order to show them.
        Assert.True(property.Converter.GetPropertiesSupported());
        // Setting through the child descriptor is the path an edit of a child row in the grid
        // takes.
        property.Converter.GetProperties(settings)[childName].SetValue(settings, value);
    }

    /// <summary>
    /// Runs the work on another thread, as an automation client would, while this thread, which
    /// created the platform, runs its message loop.
    /// </summary>
    private static T FromAutomationClient<T>(Func<T> work)
    {
        T result = default(T);
        Exception error = null;
        Thread client = new Thread(() =>
        {
            try { result = work(); }
            catch (Exception e) { error = e; }
        });
        client.Start();
        // Calling DoEvents lets the calls the client thread marshals here run on this thread; a
        // plain Join would block this thread while the client waits on it.
        while (client.IsAlive)
        {
            Application.DoEvents();
        }
        // An exception on the client thread is caught and fails the test here instead of being
        // lost on that thread.
        Assert.Null(error);
        return result;
    }

    /// <summary>The property grid's side of a drop-down: picks a channel in the list it is shown.</summary>
    private sealed class PickingEditorService : IWindowsFormsEditorService, IServiceProvider
    {
        private readonly string m_Channel;

        public PickingEditorService(string channel)
        {
            m_Channel = channel;
        }

        public object GetService(Type serviceType)
        {
            // It returns itself for any service type, so the editor's cast to
            // IWindowsFormsEditorService succeeds.
            return this;
        }

        /// <summary>
        /// No UI is shown: the channel is picked at once, as if clicked, and the call returns,
        /// which is why CloseDropDown has nothing to close.
        /// </summary>
        public void DropDownControl(Control control)
        {
            ((ListBox)control).SelectedItem = m_Channel;
        }

        public void CloseDropDown()
        {
        }

        public DialogResult ShowDialog(Form dialog)
        {
            return DialogResult.None;
        }
    }
}
