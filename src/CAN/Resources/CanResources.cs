using System.Resources;

namespace torneTec.PlatformObjects.CAN.Resources
{
    /// <summary>
    /// The strings of CanResources.resx, for the CAN pages' labels.
    /// </summary>
    internal static class CanResources
    {
        internal static readonly ResourceManager ResourceManager = new ResourceManager(typeof(CanResources));
    }
}
