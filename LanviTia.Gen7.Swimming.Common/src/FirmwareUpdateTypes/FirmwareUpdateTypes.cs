/*
 * Defines the 16-bit product codes used to identify hardware, controllers, software and
 * firmware-update items, and a separate UpdateType scale. Every ProductTypeGen7 member carries
 * exactly one attribute: either a DisplayString label or DisplayExclusion. No two members share a
 * value, so each code maps back to a single name. Members are declared in groups rather than in
 * numeric order. Enum.GetValues sorts by unsigned value, so it lists them differently from the
 * source; for example, it puts Gen7StarterPro (0x0401) before TimerServer (0xFF00).
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;

/// <summary>
/// Backed by ushort, so every code must lie in 0x0000 to 0xFFFF. Casting a ushort that has no
/// member here still succeeds and yields an unnamed value, for which Enum.IsDefined returns false.
/// </summary>
public enum ProductTypeGen7 : ushort
{
	/// <summary>
	/// None is zero, so default(ProductTypeGen7) and any unset field of this type read as None.
	/// </summary>
	[DisplayExclusion]
	None = 0x0000,
	[DisplayString("Titanium Deckplate")]
	TitaniumDeckplate = 0x0001,
	[DisplayString("Start Wallplate")]
	StartWallPlate = 0x0004,
	[DisplayString("Start DeckPlate")]
	StartDeckPlate = 0x0006,
	[DisplayString("Quickconnect Hub")]
	QuickConnectHub = 0x0008,
	/// <summary>
	/// The primary and backup harness codes come in low/high pairs one apart (0x0010/0x0011 and
	/// 0x0015/0x0016). The labels, not the member names, carry the ranges 1-10 and 11-20.
	/// </summary>
	[DisplayString("Lane Harness Prime 1-10")]
	LaneHarnessPrimaryLow = 0x0010,
	[DisplayString("Lane Harness Prime 11-20")]
	LaneHarnessPrimaryHigh = 0x0011,
	[DisplayString("Lane Harness Backup 1-10")]
	LaneHarnessBackupLow = 0x0015,
	[DisplayString("Lane Harness Backup 11-20")]
	LaneHarnessBackupHigh = 0x0016,
	[DisplayString("Quick Connect Wallplate")]
	QuickConnectWallPlate = 0x0020,
	[DisplayString("Quick Connect DeckPlate")]
	QuickConnectDeckPlate = 0x0021,
	[DisplayString("Timer Wallplate")]
	TimerWallPlate = 0x0022,
	[DisplayString("Timer DeckPlate")]
	TimerDeckPlate = 0x0024,
	[DisplayString("Bulkhead Wallplate")]
	BulkheadWallPlate = 0x0028,
	[DisplayString("Bulkhead DeckPlate")]
	BulkheadDeckPlate = 0x002A,
	[DisplayString("Scoreboard Wallplate")]
	ScoreboardWallPlate = 0x0030,
	[DisplayString("Scoreboard DeckPlate")]
	ScoreboardDeckPlate = 0x0032,
	[DisplayString("Scoreboard Controller")]
	ScoreboardController =  0x0101,
	[DisplayString("Power Controller")]
	PowerController = 0x0102,
	[DisplayString("Timing Controller")]
	TimingController = 0x0103,
	[DisplayString("Scoreboard Controller Data")]
	ScoreboardDataCommands = 0x0121,
	/// <summary>
	/// These three passthrough codes fall in value between ScoreboardDataCommands and
	/// PaceClockCommands, but they carry no label text.
	/// </summary>
	[DisplayExclusion]
	ScoreboardAPassthrough = 0x0122,
	[DisplayExclusion]
	ScoreboardBPassthrough = 0x0123,
	[DisplayExclusion]
	ScoreboardCPassthrough = 0x0124,
	[DisplayString("Pace Clock Commands")]
	PaceClockCommands = 0x0126,
	[DisplayString("Wireless Commands")]
	WirelessCommands = 0x0130,
	[DisplayString("Sweep/LED Board")]
	TimerSweepLed = 0x0151,
	/// <summary>
	/// LegacyBackplane and its A to E variants take the consecutive codes 0x0170 to 0x0175, while
	/// SerialBackplane jumps to 0x017A.
	/// </summary>
	[DisplayString("Legacy Backplane")]
	LegacyBackplane = 0x0170,
	[DisplayString("Legacy Backplane A")]
	LegacyBackplaneA = 0x0171,
	[DisplayString("Legacy Backplane B")]
	LegacyBackplaneB = 0x0172,
	[DisplayString("Legacy Backplane C")]
	LegacyBackplaneC = 0x0173,
	[DisplayString("Legacy Backplane D")]
	LegacyBackplaneD = 0x0174,
	[DisplayString("Legacy Backplane E")]
	LegacyBackplaneE = 0x0175,
	[DisplayString("Serial Backplane")]
	SerialBackplane = 0x017A,
	[DisplayString("Timer Server")]
	TimerServer = 0xFF00,
	/// <summary>
	/// TimerClient is labeled "Interface Software", so searching the labels for the member name
	/// finds nothing.
	/// </summary>
	[DisplayString("Interface Software")]
	TimerClient = 0xFF01,
	/// <summary>
	/// The starter, strobe, radio and mic codes are declared after the 0xFF00 block, although their
	/// values fall between 0x0401 and 0x0440.
	/// </summary>
	[DisplayString("Gen7 Starter - Pro")]
	Gen7StarterPro = 0x0401,
	[DisplayString("Gen7 Starter - Elite")]
	Gen7StarterElite = 0x0410,
	[DisplayString("Gen7 Strobe - Internal")]
	Gen7StrobeInternal = 0x0420,
	[DisplayString("Gen7 Strobe - External")]
	Gen7StrobeExternal = 0x0421,
	[DisplayString("Gen7 Starter Radio")]
	Gen7StarterRadio = 0x0430,
	[DisplayString("Gen7 Starter Mic")]
	Gen7StarterMic = 0x0440,

	// Serial bus nodes the hardware layer tells apart: end-station harnesses, finish and horn units.
	[DisplayString("Lane Equipment Harness")]
	LaneEquipmentSerialConnectedHarness = 0x0018,
	[DisplayString("Lane Equipment Harness V2")]
	LaneEquipmentSerialConnectedHarnessV2 = 0x0019,
	[DisplayString("Finish")]
	Finish = 0x0060,
	[DisplayString("Finish - Portrait")]
	FinishPortrait = 0x0061,
	[DisplayString("Finish - Two Face")]
	Finish2Face = 0x0062,
	[DisplayString("Finish - Two Face Outdoor")]
	Finish2FaceOutDoor = 0x0063,
	[DisplayString("Bull Horn")]
	BullHorn = 0x0068,
	[DisplayString("Bull Horn Outdoor")]
	BullHornOutDoor = 0x0069,

	// Product names the client screens use that have no product code here; they take codes of
	// their own in the 0xFE00 block, apart from the codes the timer reports, and stay out of the
	// displayed lists.
	// Device files of the firmware-update service.
	[DisplayExclusion]
	PRODUCT_TYPE_7TIMER_DEDICATED_BOARD_BIGHEAD = 0xFE01,
	[DisplayExclusion]
	PRODUCT_TYPE_7TIMER_PATH_TO_BACKSTROKE_LED = 0xFE02,
	[DisplayExclusion]
	PRODUCT_TYPE_7TIMER_DRY_TIRTUAL_WALL = 0xFE03,
	[DisplayExclusion]
	PRODUCT_TYPE_7TIMER_SINGLE_COMPONENT_SCOREBOARD_DEVICE_2ND_GEN = 0xFE04,
	// Timer products of the firmware-update screen (its Timer group).
	[DisplayExclusion]
	Starter = 0xFE05,
	[DisplayExclusion]
	District200Lane = 0xFE06,
	[DisplayExclusion]
	Genesis200Lane = 0xFE07,
	[DisplayExclusion]
	ColoradoBoldName = 0xFE08,
	[DisplayExclusion]
	ColoradoBoldNon = 0xFE09,
	[DisplayExclusion]
	District300M = 0xFE0A,
	[DisplayExclusion]
	Mondo = 0xFE0B,
	[DisplayExclusion]
	ArtificialTime = 0xFE0C,
	[DisplayExclusion]
	Judging = 0xFE0D,
	[DisplayExclusion]
	Training = 0xFE0E,
	[DisplayExclusion]
	WaterPolo = 0xFE0F,
	[DisplayExclusion]
	FourLine = 0xFE10,
	// Peripheral products of the firmware-update screen (its Peripheral group).
	[DisplayExclusion]
	BhmInOne = 0xFE11,
	[DisplayExclusion]
	BhmInOneFamily = 0xFE12,
	[DisplayExclusion]
	BhmLowBattery = 0xFE13,
	[DisplayExclusion]
	BhmLowBatteryFamily = 0xFE14,
	[DisplayExclusion]
	BhmPcbTest = 0xFE15,
	[DisplayExclusion]
	BhmPcbTestFamily = 0xFE16,
	[DisplayExclusion]
	BhmProduction = 0xFE17,
	[DisplayExclusion]
	BhmProductionFamily = 0xFE18,
	[DisplayExclusion]
	ConnectMcuBransonArtificialTime = 0xFE19,
	[DisplayExclusion]
	ConnectMcuFrogArtificialTime = 0xFE1A,
	[DisplayExclusion]
	ConnectMcuBransonQualification = 0xFE1B,
	[DisplayExclusion]
	ConnectMcuFrogQualification = 0xFE1C,
	[DisplayExclusion]
	PsbMcu = 0xFE1D,
	[DisplayExclusion]
	PsbMax = 0xFE1E,
	[DisplayExclusion]
	TouchpadBranson = 0xFE1F,
	[DisplayExclusion]
	TouchpadFrog = 0xFE20,
	// Hardware versions of the About dialog (the timer chip and the backplane parts, BackplaneCpu to BackplaneFpga3).
	[DisplayExclusion]
	TimerChip = 0xFE21,
	[DisplayExclusion]
	BackplaneCpu = 0xFE22,
	/// <summary>
	/// The 0xFE block runs without a gap from 0xFE01 up to BackplaneFpga3 at 0xFE23, so the next
	/// unused code in it is 0xFE24.
	/// </summary>
	[DisplayExclusion]
	BackplaneFpga3 = 0xFE23,

	// Software version mismatches between this client and the timer server: the client is older
	// (T1Software) or the server is (T1SoftwareOld).
	[DisplayString("Timer Software")]
	T1Software = 0xFF02,
	/// <summary>
	/// T1SoftwareOld at 0xFF03 follows T1Software at 0xFF02, directly after the TimerServer and
	/// TimerClient codes 0xFF00 and 0xFF01.
	/// </summary>
	[DisplayString("Timer Software (older)")]
	T1SoftwareOld = 0xFF03,
}

/// <summary>
/// Unknown is zero, so an unset UpdateType reads as Unknown; Critical, Recommended and Optional
/// take 1 to 3.
/// </summary>
public enum UpdateType
{
	Unknown = 0,
	Critical = 1,
	Recommended = 2,
	Optional = 3
}
