/*
 * Kinds of OT component in network discovery; values are implicit, so Unknown is zero and the
 * default.
 */
namespace Ralvorix.Service.Domain.Enums.NetworkDiscovery.OT
{
    public enum ComponentType
    {
        /// <summary>
        /// Inserting a member anywhere but the end renumbers every later member.
        /// </summary>
        Unknown,
        Controller,
        PowerSupply,
        Communications,
        InputModule,
        OutputModule,
        Program,
        ModuleCoupler,
        Software,
        Drive,
        IndustrialSwitch,
        IOModule,
        RemoteIOModule,
        HumanMachineInterface,
        AnalogIOModule,
        Generic,
        LoopController,
        MotionController,
        PositionController,
        Sensor
    }
}
