namespace Velnera.Common.DTO
{
    /// <summary>
    /// Type of a project tree node (F_Style). Cabinet kinds are 0..8, a folder is 100.
    /// </summary>
    public enum CabinetStyle
    {
        undefine = 0,
        LowPCabinet = 1,
        PowerDCabinet = 2,
        NonSCabinet = 3,
        HighPCabinet = 4,
        ChangeBox = 5,
        DoorBox = 6,
        MeterBox = 7,
        DistributionBox = 8,
        加工件 = 10,
        公共件 = 11,
        左右开门 = 12,
        主件 = 13,
        folder = 100,
        Project = 200,
    }
}
