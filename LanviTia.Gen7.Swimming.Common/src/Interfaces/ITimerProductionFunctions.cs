/*
 * Timer calls for production and testing: reading production log data, setting the admin password
 * and serial number, and hardware tests. The tests report results in different shapes: int codes,
 * a bool for starting the XBee or wireless scans, and a string for the SATA speed test.
 */
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.OtherModels;

namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface ITimerProductionFunctions
{
	Task<ProductionLogData> GetProductionLogDataAsync();
	Task SetAdminPasswordAsync(SetAdminPasswordRequest request);
	Task SetTimerSerialNumberAsync(SetTimerSerialNumberRequest request);
	Task<bool> StartXbeeTestSequenceAsync(StartXbeeTestSequenceRequest request);
	Task<int> TestExternalStorageAsync();
	Task TestGpioLedAsync(TestGpioLedRequest request);
	Task<int> TestGpioPowerAsync();
	Task<int> TestMiscHardwareAsync();
	Task<int> TestRetrieveWirelessScanResultsAsync();
	Task<string> TestSataSpeedTestAsync();
	Task<bool> TestScanWirelessDevicesAsync(TestScanWirelessDevicesRequest request);
	Task TestSetComLoopbackAsync(TestSetComLoopbackRequest request);
}
