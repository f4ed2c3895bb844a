// Stand-in for firmwareUpgrade.exe, the outside firmware updater that part 001 starts from Start Download
// (PanelFirmwarePopDialog) after closing its USB link; the updater is not shipped. Copied beside
// SelsaVan.exe by the build. It updates nothing: it says what it is and exits.
using System;

namespace firmwareUpgrade
{
    class Program
    {
        static int Main()
        {
            Console.WriteLine("firmwareUpgrade stand-in: the firmware updater is not shipped; no firmware was written.");
            return 0;
        }
    }
}
