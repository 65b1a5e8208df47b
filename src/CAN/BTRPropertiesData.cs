using System;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// The BTR0 and BTR1 values that the BTR wizard page edits; a changed value is written to the
    /// CAN settings the data was made from.
    /// </summary>
    public class BTRPropertiesData
    {
        private readonly PmCANSettings m_CANSettings;
        private int m_BTR0;
        private int m_BTR1;

        public BTRPropertiesData(PmCANSettings canSettings, int btr0, int btr1)
        {
            m_CANSettings = canSettings;
            m_BTR0 = CheckRegisterValue(btr0);
            m_BTR1 = CheckRegisterValue(btr1);
        }

        public int BTR0
        {
            get { return m_BTR0; }
            set { m_BTR0 = CheckRegisterValue(value); m_CANSettings.BTR0 = (byte)value; }
        }

        public int BTR1
        {
            get { return m_BTR1; }
            set { m_BTR1 = CheckRegisterValue(value); m_CANSettings.BTR1 = (byte)value; }
        }

        private static int CheckRegisterValue(int value)
        {
            if (value < 0 || value > 255)
            {
                throw new ArgumentOutOfRangeException("value", value, "A BTR register holds a value from 0 to 255.");
            }
            return value;
        }
    }
}
