/*
 * Lets the property grid edit a PmCANInterfaceSelection through a drop-down list. EditValue fills
 * a list box from the selection's channels and preselects the current one. It then shows the list
 * through the grid's editor service and, once the list closes, writes the picked channel into the
 * same object, which it returns.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using torneTec.PlatformObjects.CAN;

namespace torneTec.PlatformObjects.UITypeEditors
{
    /// <summary>
    /// Drop-down list of the attached CAN channels for the interface selection in the property grid.
    /// </summary>
    public class DSCANInterfaceSelectionTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            PmCANInterfaceSelection selection = (PmCANInterfaceSelection)value;
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            ListBox channels = new ListBox();
            channels.Items.AddRange(selection.AvailableChannels);
            channels.SelectedItem = selection.SelectedChannel;
            channels.Click += delegate { editorService.CloseDropDown(); };
            // DropDownControl blocks until CloseDropDown, which a click in the list calls.
            editorService.DropDownControl(channels);
            // With nothing picked, the selection stays unchanged rather than being set to null,
            // which its setter would refuse.
            if (channels.SelectedItem != null)
            {
                selection.SelectedChannel = (string)channels.SelectedItem;
            }
            return selection;
        }
    }
}
