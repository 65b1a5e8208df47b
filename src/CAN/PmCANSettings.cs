/*
 * Holds the two bit-timing register bytes, shown as an expandable object in the property grid and
 * exposed to automation. Every set has the owning platform refresh its CANSettings grid entry.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// The bit-timing registers of the CAN controller; by default 500 kbit/s at a 16 MHz clock.
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmCANSettings : IPmCANSettings
    {
        private readonly IPEPlatform m_Owner;
        private byte m_BTR0 = 0x00;
        private byte m_BTR1 = 0x1C;

        public PmCANSettings(IPEPlatform owner)
        {
            m_Owner = owner;
        }

        public byte BTR0
        {
            get { return m_BTR0; }
            // Any set, even one to the current value, triggers the refresh.
            set { m_BTR0 = value; m_Owner.UpdateXGridProperty("CANSettings"); }
        }

        public byte BTR1
        {
            get { return m_BTR1; }
            set { m_BTR1 = value; m_Owner.UpdateXGridProperty("CANSettings"); }
        }
    }
}
