// The start: a small Windows Forms program that does the host's part for the IPE platform
// extension. Usage: example.exe [automate] [CAN channel names...]
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using torneTec.CAN;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        // Automation mode needs "automate" as exactly the first argument, and the remaining
        // arguments are channel names: "example.exe automate CAN1 CAN2" attaches CAN1 and CAN2 and
        // automates, while "example.exe CAN1" attaches CAN1 only and waits for the user.
        bool automate = args.Length > 0 && args[0] == "automate";
        // Set before the platform is created, so nothing reads the channel list before it holds
        // the command-line names.
        CANHardware.AttachedChannels = automate ? args.Skip(1).ToArray() : args;

        IPEPlatform platform = new IPEPlatform { Name = "IPE" };
        Console.WriteLine("Device GUID: " + platform.DeviceGuid);
        Console.WriteLine("Submodule number: " + platform.SubModuleNumber);
        Console.WriteLine("Type: " + platform.Type);
        // Each handler is built as EventHandler<EventArgs>, so AddEventHandler throws for any
        // public event of IPEPlatform with another delegate type.
        foreach (EventInfo platformEvent in typeof(IPEPlatform).GetEvents())
        {
            string name = platformEvent.Name;
            platformEvent.AddEventHandler(platform, new EventHandler<EventArgs>((sender, e) => Console.WriteLine("Event: " + name)));
        }

        Form window = new Form { Text = "IPE platform", Width = 600, Height = 500 };
        TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        PropertyGrid grid = new PropertyGrid { SelectedObject = platform };
        // TypeDescriptor.Refreshed is static and fires for any refreshed component, so the grid
        // repaints whenever a setting changes behind it, whether from automation or a wizard page.
        TypeDescriptor.Refreshed += delegate { grid.Refresh(); };
        AddTab(tabs, "Properties", grid);
        // The foreach casts each returned page to Control, so a page of any other type throws
        // InvalidCastException here.
        foreach (Control page in platform.ProvideWizardPages(WizardPurpose.NewPlatform, 0))
        {
            AddTab(tabs, page.GetType().Name, page);
        }
        window.Controls.Add(tabs);
        if (automate)
        {
            // Starting on Shown means the window's handle exists by the time Automate calls
            // window.Invoke, and the worker thread acts as an outside client while Application.Run
            // keeps this thread pumping messages.
            window.Shown += delegate { new Thread(() => Automate(platform, window)).Start(); };
        }
        Application.Run(window);
        return 0;
    }

    /// <summary>
    /// Docking to Fill makes the content grow with its tab page and the window.
    /// </summary>
    static void AddTab(TabControl tabs, string text, Control content)
    {
        TabPage tab = new TabPage(text);
        content.Dock = DockStyle.Fill;
        tab.Controls.Add(content);
        tabs.TabPages.Add(tab);
    }

    /// <summary>Drives the platform from a worker thread, as an automation client would.</summary>
    static void Automate(IPmIPEPlatform platform, Form window)
    {
        IPmCANInterfaceSelection selection = platform.InterfaceSelection;
        // string.Join of an empty channel array gives an empty string, and a null selection prints
        // as nothing.
        Console.WriteLine("InterfaceSelection: " + selection.SelectedChannel + " of " + string.Join(", ", selection.AvailableChannels));
        IPmCANSettings canSettings = platform.CANSettings;
        Console.WriteLine("CANSettings: BTR0 0x" + canSettings.BTR0.ToString("X2") + ", BTR1 0x" + canSettings.BTR1.ToString("X2"));
        IPmCANbasedDAQSettings daqSettings = platform.DAQSettings;
        Console.WriteLine("DAQSettings: first identifier 0x" + daqSettings.FirstMessageIdentifier.ToString("X3") + ", messages " + daqSettings.NumberOfMessages);
        Console.WriteLine("Name: " + platform.Name + ", Type: " + platform.Type);
        PrintState(platform, "Initially");
        // Run prints ConnectionState and MeasurementState after every command, labelled with its
        // name, so the console shows how each step changed them.
        Run(platform, "Connect", platform.Connect);
        Console.WriteLine("CanStartMeasurement: " + platform.CanStartMeasurement());
        Run(platform, "StartMeasurement", platform.StartMeasurement);
        Run(platform, "StopMeasurement", platform.StopMeasurement);
        Console.WriteLine("CanStartOnlineCalibration: " + platform.CanStartOnlineCalibration());
        Run(platform, "StartOnlineCalibration", platform.StartOnlineCalibration);
        Run(platform, "StopOnlineCalibration", platform.StopOnlineCalibration);
        Run(platform, "Disconnect", platform.Disconnect);
        // Invoke runs Close on the UI thread and waits; closing the only form ends
        // Application.Run, so Main goes on to return 0.
        window.Invoke((MethodInvoker)window.Close);
    }

    static void Run(IPmIPEPlatform platform, string command, Action action)
    {
        action();
        PrintState(platform, command);
    }

    static void PrintState(IPmIPEPlatform platform, string after)
    {
        Console.WriteLine(after + ": " + platform.ConnectionState + ", " + platform.MeasurementState);
    }
}
