namespace Ralvorix.Service.Domain.Linux.Enums
{
    /// <summary>
    /// Contains all the possible sections in a Linux Scan
    /// </summary>
    public enum LinuxSection
    {
        /// <summary>
        /// Values are implicit and alphabetical, so inserting a section renumbers every later one.
        /// </summary>
        Baseboard,
        Bios,
        Enclosure,
        FileInfo,
        GraphicsCard,
        Group,
        HardDisk,
        MemoryController,
        MemoryDevice,
        MemoryModule,
        NetworkDetection,
        OpticalDrive,
        PciCard,
        PhysicalHardDisk,
        Processor,
        ProcessorCore,
        Software,
        SoundCard,
        System,
        User,
        UserGroupMembership,
        UserLogon,
        Volume,
        VolumeGroup,
        PhysicalProcessors,

        // Other names that the Linux scan uses for the same sections.
        LastLog = UserLogon,
        LogicalVolumeManagerLinux = VolumeGroup,
        VolumeLinux = Volume,
        Processors = Processor,
        SoftwareInfo = Software,
        SoundCards = SoundCard,
        Users = User
    }
}
