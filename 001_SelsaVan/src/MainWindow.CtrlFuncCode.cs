namespace SelsaVan
{
    public partial class MainWindow
    {
        /// <summary>
        /// Trace function codes the trace panel takes from the main window: the continuous trace's
        /// configure code, 100 over USB (the other links add 3).
        /// </summary>
        public enum CtrlFuncCode : byte
        {
            TRACECFG = 100,
        }
    }
}
