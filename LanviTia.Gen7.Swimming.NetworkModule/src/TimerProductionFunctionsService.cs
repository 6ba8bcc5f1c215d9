using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Unity;

namespace LanviTia.Gen7.Swimming.NetworkModule
{
    public class TimerProductionFunctionsService : ITimerProductionFunctions
    {
        /// <summary>
        /// The regex for the SD Card new mount
        /// </summary>
        private static readonly Regex SdCardRegex = new("mmc\\d\\: new SD card at address", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// The regex for the new SDHC new mount
        /// </summary>
        private static readonly Regex SdhcCardRegex = new("mmc\\d\\: new high speed SDHC card at address", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// The regex for the hcitool dev command
        /// </summary>
        private static readonly Regex BluetoothAddressRegex = new("\\s*hci\\d\\s*(?<Addr>[0-9A-Fa-f\\:]+)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// The regex for the Ethernet address. Used to find the Ethernet mac address
        /// </summary>
        private static readonly Regex EthernetAddressRegex = new("HWaddr (?<Addr>[0-9A-Fa-f\\:]*)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// The regex for the Ethernet address. Used to find the Ethernet mac address
        /// </summary>
        private static readonly Regex RevDEthernetAddressRegex = new("ether (?<Addr>[0-9A-Fa-f\\:]*)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// The regex for the IW Device information. Used to find the WiFi mac address
        /// </summary>
        private static readonly Regex WifiAddressRegex = new("addr (?<Addr>[0-9A-Fa-f\\:]*)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// The regex for the Hdparm -i command for the sata device. Used to find the serial number
        /// </summary>
        private static readonly Regex SataRegex = new("Serial Number:\\s*(?<Serial>[A-Z0-9]*)|Model Number:\\s*(?<Model>[A-Z0-9\\-]*)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// The regex for the list of SSIDs from the awk command created in <see cref="WifiAwkScript"/>
        /// </summary>
        private static readonly Regex WifiRegex = new("(?<SSID>\\w*) -(?<RSSI>\\d+\\.\\d+)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// The awk for the wifi signal list
        /// </summary>
        private const string WifiAwkScript = "/^BSS/ {\r\n    mac = gensub ( /^BSS[[:space:]]*([0-9a-fA-F:]+).*?$/, \"\\\\1\", \"g\", $0 );\r\n}\r\n/^[[:space:]]*signal:/ {\r\n    signal = gensub ( /^[[:space:]]*signal:[[:space:]]*(\\-?[0-9.]+).*?$/, \"\\\\1\", \"g\", $0 );\r\n}\r\n/^[[:space:]]*SSID:/ {\r\n    ssid = gensub ( /^[[:space:]]*SSID:[[:space:]]*([^\\n]*).*?$/, \"\\\\1\", \"g\", $0 );\r\n    printf ( \"%s %s\\n\", ssid, signal );\r\n}\r\n";

        /// <summary>
        /// The <see cref="ITimingControllerInterface"/> dependency
        /// </summary>
        private readonly ITimingControllerInterface _timingController;

        /// <summary>
        /// The <see cref="IScoreboardControllerInterface"/> dependency
        /// </summary>
        private readonly IScoreboardControllerInterface _scoreboardController;

        /// <summary>
        /// The <see cref="ILogger{TCategoryName}"/> dependency
        /// </summary>
        private readonly ILogger<TimerProductionFunctionsService> _logger;

        /// <summary>
        /// The <see cref="IPowerControllerInterface"/> dependency
        /// </summary>
        private readonly IPowerControllerInterface _powerController;

        /// <summary>
        /// The com port used to test the com loopback
        /// </summary>
        private SerialPort _port;

        /// <summary>
        /// A <see cref="bool"/> which is true if the xbee test sequence is running
        /// </summary>
        private bool _rssiTestRunning;

        /// <summary>
        /// Stores the <see cref="ITimingControllerInterface"/>
        /// </summary>
        private ITimingControllerInterface _timingControllerInterface;

        /// <summary>
        /// Contains the the result of the last <see cref="InternalExecuteWirelessScans"/>
        /// </summary>
        private ProductionDiagnosticErrors _wifiBtResult;

        /// <summary>
        /// Creates a new instance of <see cref="TimerProductionFunctionsService"/>
        /// </summary>
        /// <param name="powerController">The <see cref="IPowerControllerInterface"/></param>
        /// <param name="timingController">The <see cref="ITimingControllerInterface"/></param>
        /// <param name="scoreboardController">The <see cref="IScoreboardControllerInterface"/></param>
        /// <param name="logger">The <see cref="ILogger{TCategoryName}"/></param>
        public TimerProductionFunctionsService(IPowerControllerInterface powerController, ITimingControllerInterface timingController, IScoreboardControllerInterface scoreboardController, ILogger<TimerProductionFunctionsService> logger)
        {
            _powerController = powerController;
            _timingController = timingController;
            _scoreboardController = scoreboardController;
            _logger = logger;
        }

        /// <summary>
        /// Gets the <see cref="ITimingControllerInterface"/>
        /// </summary>
        [OptionalDependency]
        public ITimingControllerInterface TimingControllerInterface
        {
            set => _timingControllerInterface = value;

            get
            {
                if (_timingControllerInterface == null)
                {
                    _logger.LogWarning($"{nameof(TimingControllerInterface)} was not resolved. There will be unexpected results from {nameof(TimerServerFunctionsService)}");
                }

                return _timingControllerInterface;
            }
        }

        /// <summary>
        /// Gets the <see cref="ProductionLogData"/> asynchronously
        /// </summary>
        /// <returns>An awaitable <see cref="ProductionLogData"/></returns>
        public async Task<ProductionLogData> GetProductionLogDataAsync()
        {
            ProductionLogData retVal = new();
            retVal.TimingControllerSerialNumber = _timingController.SerialNumber;
            retVal.TimingControllerHardwareRev = _timingController.HardwareRev;
            retVal.ScoreboardControllerSerialNumber = _scoreboardController.SerialNumber;
            retVal.ScoreboardControllerHardwareRev = _scoreboardController.HardwareRev;
            retVal.PowerControllerHardwareRev = _powerController.HardwareRev;
            retVal.XBeeMacAddress = _scoreboardController.XBeeMacAddress;
            retVal.XBeeFirmwareRev = _scoreboardController.XBeeFirmwareRev;
            retVal.XBeeHardwareRev = _scoreboardController.XBeeHardwareRev;
            retVal.BluetoothMacAddress = await GetBluetoothMacAddress();
            retVal.EthernetMacAddress = await GetEthernetMacAddress();
            retVal.WiFiMacAddress = await GetWiFiMacAddress();
            retVal.SataModelNumber = await GetSataModel();
            retVal.SataSerialNumber = await GetSataSerial();
            retVal.TrdxSerialNumber = await Trdx.GetToradexSerialNumberAsync();
            retVal.TrdxHardwareRev = await Trdx.GetToradexRevAsync();
            return retVal;
        }

        /// <summary>
        /// Sets a new password for the admin user
        /// </summary>
        /// <param name="request">The <see cref="SetAdminPasswordRequest"/></param>
        /// <returns>An awaitable <see cref="Task"/></returns>
        public async Task SetAdminPasswordAsync(SetAdminPasswordRequest request)
        {
            var password = request.NewPassword;
            ProcessStartInfo processStartInfo = new("passwd") {Arguments = "admin", RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false};
            Process process = new() {StartInfo = processStartInfo};
            process.Start();
            await process.StandardInput.WriteAsync($"{password}\n{password}\n");
            process.StandardInput.Close();
            string output = await process.StandardOutput.ReadToEndAsync();
            await process.WaitForExitAsync();
            process.Close();
        }

        /// <summary>
        /// Sets the timer serial number
        /// </summary>
        /// <param name="request">The <see cref="SetTimerSerialNumberRequest"/></param>
        /// <returns>An awaitable <see cref="Task"/></returns>
        public Task SetTimerSerialNumberAsync(SetTimerSerialNumberRequest request)
        {
            return File.WriteAllTextAsync(Path.Combine(SwimmingConstants.ProgramDataDirectory, "serial.txt"), request.SerialNumber);
        }

        /// <summary>
        /// Starts the xbee test sequence
        /// </summary>
        /// <param name="request">The <see cref="StartXbeeTestSequenceRequest"/></param>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing true if the test was started or false if it wasn't</returns>
        public async Task<bool> StartXbeeTestSequenceAsync(StartXbeeTestSequenceRequest request)
        {
            if (_rssiTestRunning)
            {
                return false;
            }

            _rssiTestRunning = true;
            await _scoreboardController.UpdateWirelessSettings(11, 14);
            await Task.Delay(500);
            (int panID, int addr) = _scoreboardController.GetWirelessSettings();
            await _scoreboardController.SetWirelessEnable(true);
            await _scoreboardController.SetWirelessRssiMode(true);
            InternalXbeeTestSequenceExecute(request.TimeInSeconds);
            return true;
        }

        /// <summary>
        /// Tests the external storage asynchronously
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the result as an <see cref="int"/></returns>
        public async Task<int> TestExternalStorageAsync()
        {
            int testResult = (int) ProductionDiagnosticErrors.None;

            //  Write/read test of files to fast SD card
            string mountText = await Trdx.GetMountText();
            bool isSdPresent = Directory.Exists("/sys/block/" + Trdx.SdCardDev);
            _logger.LogInformation("Checking SD Card Presence");
            if (isSdPresent)
            {
                bool isSdMounted = mountText.Contains($"/dev/{Trdx.SdCardDev}p1 on /media/{Trdx.SdCardDev}p1");
                _logger.LogInformation("Checking SD Card Mounting");
                if (isSdMounted)
                {
                    _logger.LogInformation("Checking SD Card Writing/Reading");
                    string test123Fizzbuzz = "Test123\n321FizzBuzz";
                    string filePath = $"/media/{Trdx.SdCardDev}p1/gen7sdTest";
                    await File.WriteAllTextAsync(filePath, test123Fizzbuzz);
                    string readBack = await File.ReadAllTextAsync(filePath);
                    File.Delete(filePath);
                    if (readBack != test123Fizzbuzz)
                    {
                        _logger.LogInformation("SD not writing");
                        testResult |= (int) ProductionDiagnosticErrors.SdCardNotWriting;
                    }
                }
                else
                {
                    _logger.LogInformation("SD not mounted");
                    testResult |= (int) ProductionDiagnosticErrors.SdCardNotMounted;
                }
            }
            else
            {
                _logger.LogInformation("SD not present");
                testResult |= (int) ProductionDiagnosticErrors.SdCardNotPresent;
            }

            _logger.LogInformation("SD Passed");

            bool isusbPresent = Directory.Exists("/sys/block/sdb");
            _logger.LogInformation("Checking USB A Presence");
            if (isusbPresent)
            {
                bool isUsbMounted = mountText.Contains("/dev/sdb1 on /media/sdb1");
                _logger.LogInformation("Checking USB A Mounting");
                if (isUsbMounted)
                {
                    _logger.LogInformation("Checking USB A Writing/Reading");
                    string test123Fizzbuzz = "Test123\n321FizzBuzz";
                    string filePath = "/media/sdb1/gen7sdTest";
                    await File.WriteAllTextAsync(filePath, test123Fizzbuzz);
                    string readBack = await File.ReadAllTextAsync(filePath);
                    File.Delete(filePath);
                    if (readBack != test123Fizzbuzz)
                    {
                        _logger.LogInformation("USB A not writing");
                        testResult |= (int) ProductionDiagnosticErrors.UsbDriveNotWriting;
                    }
                }
                else
                {
                    _logger.LogInformation("USB A not mounted");
                    testResult |= (int) ProductionDiagnosticErrors.UsbDriveNotMounted;
                }
            }
            else
            {
                _logger.LogInformation("USB A not present");
                testResult |= (int) ProductionDiagnosticErrors.UsbDriveNotPresent;
            }

            _logger.LogInformation("USB A Passed");
            return testResult;
        }

        /// <summary>
        /// Sets the status of the LEDs
        /// </summary>
        /// <param name="request">The <see cref="TestGpioLedRequest"/></param>
        /// <returns>An awaitable <see cref="Task"/></returns>
        public async Task TestGpioLedAsync(TestGpioLedRequest request)
        {
            (bool wifiLed, bool ready) = request;
            await Trdx.SetGpioValue(169, !ready);
            await Trdx.SetGpioValue(170, !wifiLed);
        }

        /// <summary>
        /// Tests the GPIO Power
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the test results as an <see cref="int"/></returns>
        public async Task<int> TestGpioPowerAsync()
        {
            //  Test battery missing and then battery present
            await Trdx.SetGpioValue(37, false);
            await _powerController.RequestPowerState();
            await Task.Delay(50);
            if ((_powerController.LastToradexStatusBits & 0b_0000_1000) == 0b_0000_1000)
            {
                return (int) (ProductionDiagnosticErrors.Battery | ProductionDiagnosticErrors.FailureToDetect);
            }

            await Trdx.SetGpioValue(37, true);
            await _powerController.RequestPowerState();
            await Task.Delay(50);
            if ((_powerController.LastToradexStatusBits & 0b_0000_1000) != 0b_0000_1000)
            {
                return (int) (ProductionDiagnosticErrors.Battery | ProductionDiagnosticErrors.FailureToReset);
            }

            await _powerController.SetPowerNotifyPin(false);
            await Task.Delay(50);
            if (await Trdx.GetGpioValue(36) != 0)
            {
                return (int) (ProductionDiagnosticErrors.PowerNotify | ProductionDiagnosticErrors.FailureToLatch);
            }

            await _powerController.SetPowerNotifyPin(true);
            await Task.Delay(50);
            if (await Trdx.GetGpioValue(36) != 1)
            {
                return (int) (ProductionDiagnosticErrors.PowerNotify | ProductionDiagnosticErrors.FailureToReset);
            }

            return 0;
        }

        /// <summary>
        /// Tests the Ethernet, GasGauge, and Sata
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the combined results as an <see cref="int"/></returns>
        public async Task<int> TestMiscHardwareAsync()
        {
            int retVal = 0;
            retVal |= await InternalTestEthernet();
            retVal |= await InternalTestControllerUarts();
            retVal |= await InternalTestGasGauge();
            retVal |= await InternalTestSataDrive();
            return retVal;
        }

        /// <summary>
        /// Gets the <see cref="_wifiBtResult"/>
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> contains the result(s) as an <see cref="int"/></returns>
        public Task<int> TestRetrieveWirelessScanResultsAsync()
        {
            return Task.FromResult((int) _wifiBtResult);
        }

        /// <summary>
        /// Tests the Sata Speed
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the output of the hdparm as a string</returns>
        public Task<string> TestSataSpeedTestAsync()
        {
            return Trdx.GetCommandOutput("/sbin/hdparm", "-tT /dev/sda");
        }

        /// <summary>
        /// Starts the wireless scans
        /// </summary>
        /// <returns>An awaitable <see cref="Task"/> containing a <see cref="bool"/> which is true if we can scan, or false if not</returns>
        public async Task<bool> TestScanWirelessDevicesAsync(TestScanWirelessDevicesRequest request)
        {
            var ssid = request.Ssid;
            _logger.LogInformation("Checking lspci and lsusb for Silex Module");
            var lspciText = await Trdx.GetLspciText();
            _logger.LogInformation($"PCI\n{lspciText}");
            var lsusbText = await Trdx.GetLsusbText();
            _logger.LogInformation($"USB\n{lsusbText}");
            if (lspciText.Contains("168c:0032") && lsusbText.Contains("0cf3:3004"))
            {
                _logger.LogInformation("\tModule found. Starting Scans");
                InternalExecuteWirelessScans(ssid);
                return true;
            }

            _logger.LogInformation("\tModule Not Found");
            return false;
        }

        /// <summary>
        /// Turns the Com Loopback on or off
        /// </summary>
        /// <param name="request">The <see cref="TestSetComLoopbackRequest"/></param>
        /// <returns>An awaitable <see cref="Task"/></returns>
        public Task TestSetComLoopbackAsync(TestSetComLoopbackRequest request)
        {
            void SerialPortOnDataReceived(object sender, SerialDataReceivedEventArgs e)
            {
                var port = sender as SerialPort;
                if (port == null)
                {
                    return;
                }

                string data = port.ReadExisting();
                _logger.LogInformation($"Looping back {data}");
                port.Write(data.ToUpperInvariant());
            }

            var isOn = request.IsOn;
            if (isOn)
            {
                _logger.LogInformation("Turning on Com Loopback");
                _port = new SerialPort("/dev/ttymxc0", 115200);
                _port.DataReceived += SerialPortOnDataReceived;
                _port.Encoding = Encoding.UTF8;
                _port.Open();
            }
            else
            {
                _logger.LogInformation("Turning off Com Loopback");
                if (_port != null)
                {
                    _port.DataReceived -= SerialPortOnDataReceived;
                    _port.Close();
                    _port.Dispose();
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Gets the bluetooth mac address
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the bluetooth mac address as a <see cref="string"/></returns>
        private static async Task<string> GetBluetoothMacAddress()
        {
            var hcitoolOutput = await Trdx.GetCommandOutput("/usr/bin/hcitool", "dev");
            var match = BluetoothAddressRegex.Match(hcitoolOutput);
            return match.Success ? match.Groups["Addr"].Value : string.Empty;
        }

        /// <summary>
        /// Gets the ethernet mac address
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the ethernet mac address as a <see cref="string"/></returns>
        private static async Task<string> GetEthernetMacAddress()
        {
            var hcitoolOutput = await Trdx.GetCommandOutput("/sbin/ifconfig");
            var match = Trdx.NewKernel ? RevDEthernetAddressRegex.Match(hcitoolOutput) : EthernetAddressRegex.Match(hcitoolOutput);
            return match.Success ? match.Groups["Addr"].Value : string.Empty;
        }

        /// <summary>
        /// Gets the sata model number
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the sata model number as a <see cref="string"/></returns>
        private static async Task<string> GetSataModel()
        {
            var hdparmOutput = await Trdx.GetCommandOutput("/sbin/hdparm", "-I /dev/sda");
            var matches = SataRegex.Matches(hdparmOutput);
            return matches.Where(match => match.Groups["Model"].Success).Select(match => match.Groups["Model"].Value).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// Gets the sata serial number
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the sata serial numner as a <see cref="string"/></returns>
        private static async Task<string> GetSataSerial()
        {
            var hdparmOutput = await Trdx.GetCommandOutput("/sbin/hdparm", "-I /dev/sda");
            var matches = SataRegex.Matches(hdparmOutput);
            return matches.Where(match => match.Groups["Serial"].Success).Select(match => match.Groups["Serial"].Value).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// Gets the wifi mac address
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the mac address as a <see cref="string"/></returns>
        private static async Task<string> GetWiFiMacAddress()
        {
            var iwDevOutput = await Trdx.GetCommandOutput("/usr/sbin/iw", "dev wlp1s0 info");
            var match = WifiAddressRegex.Match(iwDevOutput);
            return match.Success ? match.Groups["Addr"].Value : string.Empty;
        }

        /// <summary>
        /// Executes the scans
        /// </summary>
        private async Task InternalExecuteWirelessScans(string ssid)
        {
            _wifiBtResult = ProductionDiagnosticErrors.WirelessDeviceScanNotComplete;
            try
            {
                var tempResult = ProductionDiagnosticErrors.None;

                await Trdx.GetCommandOutput("/usr/sbin/rfkill", "unlock bluetooth");
                await Trdx.GetCommandOutput("/usr/bin/connmanctl", "enable wifi");
                await Trdx.GetCommandOutput("/usr/bin/connmanctl", "enable bluetooth");
                await Trdx.GetCommandOutput("/usr/bin/connmanctl", "scan wifi");
                await File.WriteAllTextAsync("/tmp/scan.awk", WifiAwkScript.Replace("\r", ""));
                StringBuilder scriptBuilder = new("#!/bin/bash\n");
                scriptBuilder.Append("iw dev wlp1s0 scan | awk -f /tmp/scan.awk");
                await File.WriteAllTextAsync("/tmp/scanWifi.sh", scriptBuilder.ToString());
                ProcessStartInfo processStartInfo = new("/bin/bash") {Arguments = "/tmp/scanWifi.sh", RedirectStandardOutput = true, UseShellExecute = false};
                var process = Process.Start(processStartInfo);
                string output = await process.StandardOutput.ReadToEndAsync();
                await process.WaitForExitAsync();
                process.Close();

                var found = false;
                foreach (Match wifiMatch in WifiRegex.Matches(output).Cast<Match>().Where(match => match.Groups["SSID"].Success && match.Groups["SSID"].Value == ssid))
                {
                    double.TryParse(wifiMatch.Groups["RSSI"].Value, out var rssi);
                    found = true;
                    _logger.LogInformation("Found WiFi");
                }

                if (!found)
                {
                    tempResult |= ProductionDiagnosticErrors.WifiNotFunctioning;
                }

                processStartInfo = new ProcessStartInfo("/usr/bin/hcitool") {Arguments = "lescan --duplicates", RedirectStandardOutput = true, UseShellExecute = false};
                process = Process.Start(processStartInfo);
                var outputTask = process.StandardOutput.ReadToEndAsync();
                await Task.Delay(10000);
                await Trdx.GetCommandOutput("/usr/bin/pkill", "--signal SIGINT hcitool");
                await process.WaitForExitAsync();
                output = await outputTask;
                _logger.LogInformation("hcitool interrupted");
                process.Close();
                _logger.LogInformation($"BT: \r\n{output}");
                if (Regex.Matches(output, "Gen7 Test Beacon").Count() < 2)
                {
                    tempResult |= ProductionDiagnosticErrors.BluetoothNotFunctioning;
                }

                await Trdx.GetCommandOutput("/usr/bin/connmanctl", "disable wifi");
                await Trdx.GetCommandOutput("/usr/bin/connmanctl", "disable bluetooth");

                _wifiBtResult = tempResult;
            }
            catch (Exception ex)
            {
                _logger.LogInformation(ex.Message);
                _logger.LogInformation(ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Tests the Controller UARTs
        ///
        /// Returns: 0 = No Errors
        /// Bit1 = Timing Controller UART
        /// Bit2 = Scoreboard Controller UART
        /// Bit3 = Power Controller UART
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the result as an <see cref="int"/></returns>
        private Task<int> InternalTestControllerUarts()
        {
            _logger.LogInformation("Testing Controller UARTs");
            var retVal = 0;
            // ReSharper disable once SimplifyConditionalTernaryExpression
            retVal |= _timingController.Version == new Version() ? 2 : 0;
            // ReSharper disable once SimplifyConditionalTernaryExpression
            retVal |= _scoreboardController.Version == new Version() ? 4 : 0;
            // ReSharper disable once SimplifyConditionalTernaryExpression
            retVal |= _powerController.Version == new Version() ? 8 : 0;
            return Task.FromResult(retVal);
        }

        /// <summary>
        /// Tests the Ethernet
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the result as an <see cref="int"/></returns>
        private async Task<int> InternalTestEthernet()
        {
            _logger.LogInformation("Testing Ethernet");
            var output = await Trdx.GetCommandOutput("/usr/sbin/ethtool", "eth0");
            var retVal = output.Contains("Link detected: yes");
            if (retVal)
            {
                _logger.LogInformation("Ethernet link detected");
            }

            return retVal ? 0 : 0b_0000_0000_0001;
        }

        /// <summary>
        /// Tests the Gas Gauge
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the result as an <see cref="int"/></returns>
        private async Task<int> InternalTestGasGauge()
        {
            try
            {
                _logger.LogInformation("Testing Gas Gauge");
                var output = await Trdx.GetCommandOutput("/usr/sbin/i2cdetect", $"-y -r {Trdx.GasGaugeChipBus}");
                var retVal = output.Contains("60: -- -- -- -- 64");
                if (retVal)
                {
                    _logger.LogInformation("Gas Gauge detected");
                }
                else
                {
                    return 0b_0000_0010_0000;
                }

                await Trdx.SetGpioDirection(38, true);
                await Trdx.SetGpioValue(38, true);
                await Trdx.I2CSet(Trdx.GasGaugeChipBus, 0b_0110_0100, 0b_0000_0001, 0b_0010_1010);
                await Trdx.I2CSet(Trdx.GasGaugeChipBus, 0b_0110_0100, 0b_0000_0010, 0b_0101_0101);
                await Trdx.I2CSet(Trdx.GasGaugeChipBus, 0b_0110_0100, 0b_0000_0011, 0b_1010_1010);
                var hiRead = await Trdx.I2CReadByte(Trdx.GasGaugeChipBus, 0b_0110_0100, 0b_0000_0010);
                var loRead = await Trdx.I2CReadByte(Trdx.GasGaugeChipBus, 0b_0110_0100, 0b_0000_0011);
                if (hiRead != 0b_0101_0101 || loRead != 0b_1010_1010)
                {
                    return 0b_0000_0010_0000;
                }

                await Trdx.SetGpioValue(38, false);
                hiRead = await Trdx.I2CReadByte(Trdx.GasGaugeChipBus, 0b_0110_0100, 0b_0000_0010);
                loRead = await Trdx.I2CReadByte(Trdx.GasGaugeChipBus, 0b_0110_0100, 0b_0000_0011);
                if (hiRead != 0b_1111_1111 || loRead != 0b_1111_1111)
                {
                    return 0b_0000_0010_0000;
                }

                return 0;
            }
            finally
            {
                await Trdx.SetGpioValue(38, true);
                await Trdx.SetGpioDirection(38, false);
                await Trdx.I2CSet(Trdx.GasGaugeChipBus, 0b_0110_0100, 0b_0000_0010, 0b_0111_1111);
                await Trdx.I2CSet(Trdx.GasGaugeChipBus, 0b_0110_0100, 0b_0000_0011, 0b_1111_1111);
                await Trdx.I2CSet(Trdx.GasGaugeChipBus, 0b_0110_0100, 0b_0000_0001, 0b_1010_1100);
            }
        }

        /// <summary>
        /// Tests the Sata Drives
        /// </summary>
        /// <returns>An awaitable <see cref="Task{TResult}"/> containing the result as an <see cref="int"/></returns>
        private async Task<int> InternalTestSataDrive()
        {
            _logger.LogInformation("Testing SATA Drive");
            var output = await Trdx.GetDmesgText();
            var retVal = output.Contains("SATA link up");
            if (retVal)
            {
                _logger.LogInformation("SATA Detected");
            }

            return retVal ? 0 : 0b_0000_0001_0000;
        }

        /// <summary>
        /// Executes the XbeeTestSequence
        /// </summary>
        /// <param name="timeInSeconds">The amount of time in seconds</param>
        private async Task InternalXbeeTestSequenceExecute(int timeInSeconds)
        {
            try
            {
                await Task.Delay(timeInSeconds * 1000);
                await _scoreboardController.SetWirelessRssiMode(false);
                await _scoreboardController.SetWirelessEnable(false);
            }
            finally
            {
                _rssiTestRunning = false;
            }
        }
    }
}
