/*
 * A flat record of one display model's specification, keyed by Id. Every numeric and boolean
 * property except Id is nullable, so an unknown value stays null rather than becoming zero or
 * false. Resolution, ratio, port version and power-supply values are kept as strings, so their
 * form is not checked.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain
{
    public class ExtendedDisplayUni : IEntity
    {
        public int Id { get; set; }
        public decimal? SizeInInch { get; set; }
        public string MaxResolution { get; set; }
        public string AspectRatio { get; set; }
        public decimal? ResponseTimeInMs { get; set; }
        public string HDType { get; set; }
        public string DisplayTech { get; set; }
        public decimal? RefreshRate { get; set; }
        public string Panel { get; set; }
        public decimal? HeightInCm { get; set; }
        public decimal? WidthInCm { get; set; }
        public decimal? DiagonalInCm { get; set; }
        public bool? HasSpeakers { get; set; }
        public bool? HasCamera { get; set; }
        public bool? HasUsbHub { get; set; }
        public string UsbUpstream { get; set; }
        public int? NrOfUsbUpstream { get; set; }
        public int? UsbTypeADownstream { get; set; }
        public int? NrOfVGA { get; set; }
        public int? NrOfDVI { get; set; }
        public int? NrOfHdmi { get; set; }
        public string HDMIVersion { get; set; }
        public int? NumberOfDisplayPorts { get; set; }
        public string DisplayPortVersion { get; set; }
        public string EnergyClass { get; set; }
        public decimal? SDRPer1000u { get; set; }
        public decimal? AverageWattUsage { get; set; }
        public decimal? StandByWattUsage { get; set; }
        public decimal? MaxWattUsage { get; set; }
        public decimal? WattUsageWhenOff { get; set; }
        public decimal? WattPowerSave { get; set; }
        /// <summary>
        /// Voltage and frequency are text, so they cannot be compared or summed as numbers without
        /// parsing them first.
        /// </summary>
        public string ACVoltage { get; set; }
        public string ACFreqInHz { get; set; }
        public decimal? CurrentInA { get; set; }
        /// <summary>
        /// This is not nullable, so a record that is never assigned a date holds DateTime.MinValue.
        /// </summary>
        public DateTime CreationDate { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }

        /// <summary>
        /// Unlike the list in AssetServiceUni, this one has no initial value, so it is null until
        /// it is assigned.
        /// </summary>
        public List<AssetCustom> AssetCustoms { get; set; }
    }
}
