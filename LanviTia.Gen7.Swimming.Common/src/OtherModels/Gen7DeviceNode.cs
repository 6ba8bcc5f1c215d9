/*
 * Holds one device node's id, firmware version, product type and serial number bytes, each set
 * through SetProperty from ModelBase. Two read-only values are derived on every read. ProductGroup
 * maps the product type onto its family through GetProductGroup, and SerialNumber renders
 * SerialNumberList through ToHexString. Replacing the serial list also raises SerialNumber, but
 * nothing raises ProductGroup when ProductType changes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Helpers;
using FirmwareUpdateTypes = LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using System;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    /// <summary>
    /// The debugger shows DebuggerDisplay without quotes; for example, DeviceId 0x012A appears as
    /// "012A" followed by the product type.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class Gen7DeviceNode : ModelBase
    {
        #region Privates

        private ushort _deviceId;
        private Version _firmwareVersion;

        private FirmwareUpdateTypes.ProductTypeGen7 _productType;

        private List<byte> _serialNumberList;

        #endregion

        #region Properties

        private string DebuggerDisplay => $"{DeviceId:X4}, {ProductType}";

        public ushort DeviceId
        {
            get => _deviceId;
            set => SetProperty(ref _deviceId, value);
        }

        public Version FirmwareVersion
        {
            get => _firmwareVersion;
            set => SetProperty(ref _firmwareVersion, value);
        }

        /// <summary>
        /// Recomputed on each read, and setting ProductType raises no change for this property.
        /// </summary>
        public FirmwareUpdateTypes.ProductTypeGen7 ProductGroup => GetProductGroup(ProductType);

        public FirmwareUpdateTypes.ProductTypeGen7 ProductType
        {
            get => _productType;
            set => SetProperty(ref _productType, value);
        }

        /// <summary>
        /// Edits made inside the current list don't pass through the setter, so they raise no
        /// change for this property.
        /// </summary>
        public string SerialNumber => SerialNumberList.ToHexString();

        public List<byte> SerialNumberList
        {
            get => _serialNumberList;
            set
            {
                // SerialNumber is raised only when SetProperty returns true; otherwise the setter
                // returns without raising it.
                if (!SetProperty(ref _serialNumberList, value))
                {
                    return;
                }

                RaisePropertyChanged(nameof(SerialNumber));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Collapses variants onto one member per family. StartDeckPlate maps to StartWallPlate,
        /// and all four lane harnesses map to LaneHarnessPrimaryLow. The QuickConnect deck plate
        /// and the timer and bulkhead plates map to QuickConnectWallPlate, ScoreboardDeckPlate maps
        /// to ScoreboardWallPlate, and LegacyBackplane A to E map to LegacyBackplane. The other
        /// listed types map to themselves, and any unlisted value gives None. So TimerDeckPlate
        /// yields QuickConnectWallPlate, and a member added to the enum falls to None until it is
        /// listed.
        /// </summary>
        public static FirmwareUpdateTypes.ProductTypeGen7 GetProductGroup(FirmwareUpdateTypes.ProductTypeGen7 productType) =>
            productType switch
            {
                FirmwareUpdateTypes.ProductTypeGen7.TitaniumDeckplate => FirmwareUpdateTypes.ProductTypeGen7.TitaniumDeckplate,
                FirmwareUpdateTypes.ProductTypeGen7.QuickConnectHub => FirmwareUpdateTypes.ProductTypeGen7.QuickConnectHub,
                FirmwareUpdateTypes.ProductTypeGen7.StartWallPlate => FirmwareUpdateTypes.ProductTypeGen7.StartWallPlate,
                FirmwareUpdateTypes.ProductTypeGen7.StartDeckPlate => FirmwareUpdateTypes.ProductTypeGen7.StartWallPlate,
                FirmwareUpdateTypes.ProductTypeGen7.LaneHarnessPrimaryLow => FirmwareUpdateTypes.ProductTypeGen7.LaneHarnessPrimaryLow,
                FirmwareUpdateTypes.ProductTypeGen7.LaneHarnessPrimaryHigh => FirmwareUpdateTypes.ProductTypeGen7.LaneHarnessPrimaryLow,
                FirmwareUpdateTypes.ProductTypeGen7.LaneHarnessBackupLow => FirmwareUpdateTypes.ProductTypeGen7.LaneHarnessPrimaryLow,
                FirmwareUpdateTypes.ProductTypeGen7.LaneHarnessBackupHigh => FirmwareUpdateTypes.ProductTypeGen7.LaneHarnessPrimaryLow,
                FirmwareUpdateTypes.ProductTypeGen7.QuickConnectWallPlate => FirmwareUpdateTypes.ProductTypeGen7.QuickConnectWallPlate,
                FirmwareUpdateTypes.ProductTypeGen7.QuickConnectDeckPlate => FirmwareUpdateTypes.ProductTypeGen7.QuickConnectWallPlate,
                FirmwareUpdateTypes.ProductTypeGen7.TimerWallPlate => FirmwareUpdateTypes.ProductTypeGen7.QuickConnectWallPlate,
                FirmwareUpdateTypes.ProductTypeGen7.TimerDeckPlate => FirmwareUpdateTypes.ProductTypeGen7.QuickConnectWallPlate,
                FirmwareUpdateTypes.ProductTypeGen7.BulkheadWallPlate => FirmwareUpdateTypes.ProductTypeGen7.QuickConnectWallPlate,
                FirmwareUpdateTypes.ProductTypeGen7.BulkheadDeckPlate => FirmwareUpdateTypes.ProductTypeGen7.QuickConnectWallPlate,
                FirmwareUpdateTypes.ProductTypeGen7.ScoreboardWallPlate => FirmwareUpdateTypes.ProductTypeGen7.ScoreboardWallPlate,
                FirmwareUpdateTypes.ProductTypeGen7.ScoreboardDeckPlate => FirmwareUpdateTypes.ProductTypeGen7.ScoreboardWallPlate,
                FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplane => FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplane,
                FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplaneA => FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplane,
                FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplaneB => FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplane,
                FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplaneC => FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplane,
                FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplaneD => FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplane,
                FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplaneE => FirmwareUpdateTypes.ProductTypeGen7.LegacyBackplane,
                FirmwareUpdateTypes.ProductTypeGen7.TimerSweepLed => FirmwareUpdateTypes.ProductTypeGen7.TimerSweepLed,
                FirmwareUpdateTypes.ProductTypeGen7.TimingController => FirmwareUpdateTypes.ProductTypeGen7.TimingController,
                FirmwareUpdateTypes.ProductTypeGen7.ScoreboardController => FirmwareUpdateTypes.ProductTypeGen7.ScoreboardController,
                FirmwareUpdateTypes.ProductTypeGen7.PowerController => FirmwareUpdateTypes.ProductTypeGen7.PowerController,
                FirmwareUpdateTypes.ProductTypeGen7.SerialBackplane => FirmwareUpdateTypes.ProductTypeGen7.SerialBackplane,
                FirmwareUpdateTypes.ProductTypeGen7.TimerServer => FirmwareUpdateTypes.ProductTypeGen7.TimerServer,
                FirmwareUpdateTypes.ProductTypeGen7.TimerClient => FirmwareUpdateTypes.ProductTypeGen7.TimerClient,
                _ => FirmwareUpdateTypes.ProductTypeGen7.None,
            };

        #endregion
    }
}
