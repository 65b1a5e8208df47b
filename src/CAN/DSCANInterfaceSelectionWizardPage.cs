/*
 * Builds a wizard page that refreshes the selection's channel list, shows it in a list box with
 * the current channel marked, and passes each new choice back to the selection, whose setter
 * throws for a channel that is not attached.
 */
using System.Windows.Forms;

using torneTec.PlatformObjects.CAN.Resources;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// Wizard page listing the attached CAN channels with the selected one marked; choosing
    /// another sets the selection.
    /// </summary>
    public class DSCANInterfaceSelectionWizardPage : UserControl
    {
        public DSCANInterfaceSelectionWizardPage(PmCANInterfaceSelection selection)
        {
            selection.UpdateAvailableChannelsAndCurrentSelection();
            ListBox channels = new ListBox { Name = "Channels", Top = 30, Width = 200 };
            channels.Items.AddRange(selection.AvailableChannels);
            // Set before the handler is added, so showing the current channel does not write it
            // back.
            channels.SelectedItem = selection.SelectedChannel;
            channels.SelectedIndexChanged += delegate { selection.SelectedChannel = (string)channels.SelectedItem; };
            Controls.Add(new Label { Text = CanResources.ResourceManager.GetString("Property_CANInterfaceSelection_DisplayString"), AutoSize = true });
            Controls.Add(channels);
        }
    }
}
