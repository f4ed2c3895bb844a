/*
 * Empty class holding only a parameterless constructor.
 */
namespace SelsaVan
{
    class MVVMPanelStatus
    {
        public MVVMPanelStatus() { }
    }
}
