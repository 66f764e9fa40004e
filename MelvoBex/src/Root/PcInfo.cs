namespace MelvoBex.Root
{
    /// <summary>
    /// Hardware details PcClass reads through WMI; the names of Informations are WMI class names.
    /// </summary>
    public enum Informations
    {
        Win32_Processor,
        Win32_BaseBoard,
        Win32_BIOS,
        Win32_DiskDrive
    }

    public struct CpuInfo
    {
        public string L2CacheSize, Manufacturer, MaxClockSpeed, ProcessorId;
    }

    public struct MotherBoard
    {
        public string Manufacturer, Product, SerialNumber;
    }

    public struct BiosInfo
    {
        public string Manufacturer, SerialNumber;
    }

    public struct PhysicalDiskInfo
    {
        public string MediaType, SizeBytes;
    }
}
