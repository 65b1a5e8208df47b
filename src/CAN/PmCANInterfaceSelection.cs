using System;
using System.Runtime.InteropServices;

using torneTec.CAN;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// The CAN channels attached to the machine and the one the platform uses.
    /// </summary>
    [ComVisible(true)]
    public class PmCANInterfaceSelection : IPmCANInterfaceSelection
    {
        private readonly IPEPlatform m_Owner;
        private string[] m_AvailableChannels = new string[0];
        private string m_SelectedChannel;

        public PmCANInterfaceSelection(IPEPlatform owner)
        {
            m_Owner = owner;
        }

        public string[] AvailableChannels
        {
            get { return m_AvailableChannels; }
        }

        /// <summary>
        /// The channel the platform uses; only an attached channel can be selected.
        /// </summary>
        public string SelectedChannel
        {
            get { return m_SelectedChannel; }
            set
            {
                if (Array.IndexOf(CANHardware.AttachedChannels, value) < 0)
                {
                    throw new ArgumentException("The CAN channel '" + value + "' is not attached.", "value");
                }
                m_SelectedChannel = value;
                m_Owner.UpdateXGridProperty("InterfaceSelectionForPropertyGrid");
            }
        }

        /// <summary>
        /// Reads the attached channels; keeps the selected channel while it is still attached,
        /// else selects the first attached one, or none when none is attached.
        /// </summary>
        public void UpdateAvailableChannelsAndCurrentSelection()
        {
            m_AvailableChannels = CANHardware.AttachedChannels;
            if (Array.IndexOf(m_AvailableChannels, m_SelectedChannel) < 0)
            {
                m_SelectedChannel = m_AvailableChannels.Length > 0 ? m_AvailableChannels[0] : null;
            }
        }

        public override string ToString()
        {
            return m_SelectedChannel ?? "";
        }
    }
}
