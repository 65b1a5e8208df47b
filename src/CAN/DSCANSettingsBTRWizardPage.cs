/*
 * Shows the BTR0 and BTR1 of a BTRPropertiesData as two hexadecimal spin boxes under a heading.
 * Every change goes straight into the data, which range-checks it and passes it on to the CAN
 * settings.
 */
using System;
using System.Windows.Forms;

using torneTec.PlatformObjects.CAN.Resources;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// Wizard page with the CAN controller's BTR0 and BTR1 as hexadecimal fields.
    /// </summary>
    public class DSCANSettingsBTRWizardPage : UserControl
    {
        public DSCANSettingsBTRWizardPage(BTRPropertiesData data)
        {
            Controls.Add(new Label { Text = CanResources.ResourceManager.GetString("Category_CANSettings_DisplayString"), AutoSize = true });
            AddRegisterField("BTR0", data.BTR0, 30, value => data.BTR0 = value);
            AddRegisterField("BTR1", data.BTR1, 60, value => data.BTR1 = value);
        }

        private void AddRegisterField(string name, int value, int top, Action<int> setValue)
        {
            // The range of 0 (the default minimum) to 255 matches what BTRPropertiesData accepts,
            // and Name lets a caller find the box through Controls["BTR0"].
            NumericUpDown field = new NumericUpDown { Name = name, Hexadecimal = true, Maximum = 255, Value = value, Left = 60, Top = top };
            field.ValueChanged += delegate { setValue((int)field.Value); };
            Controls.Add(new Label { Text = name, Top = top, Width = 50 });
            Controls.Add(field);
        }
    }
}
