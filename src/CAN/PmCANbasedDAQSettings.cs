/*
 * Keeps the DAQ message range for the property grid and automation. Each setter checks its value
 * before storing it, so a refused value keeps the old one and triggers no refresh, while an
 * accepted one has the platform refresh its DAQSettings entry.
 */
using System;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// The CAN messages that carry the ECU's process image: the standard 11-bit identifier of the
    /// first message and the number of consecutive messages.
    /// </summary>
    [ComVisible(true)]
    public class PmCANbasedDAQSettings : IPmCANbasedDAQSettings
    {
        private readonly IPEPlatform m_Owner;
        private int m_FirstMessageIdentifier;
        /// <summary>
        /// Starts at 1, so the default already meets the setter's minimum.
        /// </summary>
        private int m_NumberOfMessages = 1;

        public PmCANbasedDAQSettings(IPEPlatform owner)
        {
            m_Owner = owner;
        }

        public int FirstMessageIdentifier
        {
            get { return m_FirstMessageIdentifier; }
            set
            {
                // 0x7FF (2047) is the largest 11-bit value: 0x7FF is stored, 0x800 (2048) throws.
                if (value < 0 || value > 0x7FF)
                {
                    throw new ArgumentOutOfRangeException("value", value, "A standard CAN identifier lies between 0 and 0x7FF.");
                }
                m_FirstMessageIdentifier = value;
                m_Owner.UpdateXGridProperty("DAQSettings");
            }
        }

        public int NumberOfMessages
        {
            get { return m_NumberOfMessages; }
            set
            {
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value", value, "At least one message carries the process image.");
                }
                m_NumberOfMessages = value;
                m_Owner.UpdateXGridProperty("DAQSettings");
            }
        }
    }
}
