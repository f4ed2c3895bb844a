/*
 * Stand-in for API_EtherCAT.dll, the library of the EtherCAT master (a host program) that part 001's
 * Ethernet (EoE) link, EthernetUdp.cs, calls; it is not shipped. Built by 001_SelsaVan/SelsaVan.csproj
 * with gcc as libAPI_EtherCAT.so, mapped in for Mono by the <dllmap> of 001_SelsaVan/App.config (on
 * Windows as API_EtherCAT.dll beside the program).
 * There is no master or EtherCAT network here: the drive's stand-in answers the link's UDP itself
 * (stubs/drive, -udp), so the three functions the link calls do nothing and return success (0).
 */

/* Starts the master from the EoE setup file (a BSTR) and would report the nodes it scanned. */
int RMC_InitKernel(void **setupFile, int *numOfScannedNode)
{
    return 0;
}

/* Switches the master's network to the given mode (the link asks for 2). */
int RMC_SetOnlineMode(int mode)
{
    return 0;
}

/* Stops the master. */
int RMC_Stop(void)
{
    return 0;
}
