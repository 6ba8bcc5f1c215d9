/*
 * Holds the data for one race result line as settable properties with no logic of its own. Times
 * are kept as strings and numbers as ints. With nullable checks off, every string property starts
 * as null until a caller sets it.
 */
#nullable disable

using System;

namespace LanviTia.Gen7.Swimming.ReportData;

public class RaceSummaryData
	{
	public string AthleteName { get; set; }
	public string BackupTimeA { get; set; }
	public string BackupTimeB { get; set; }
	public string BackupTimeC { get; set; }
	public string CalcuatedBackupTime { get; set; }
	public string CumulativeTime { get; set; }
	/// <summary>
	/// Backup times A, B and C each have their own discard flag, but nothing here ties a flag to
	/// its time.
	/// </summary>
	public Boolean DiscardBackupA { get; set; }
	public Boolean DiscardBackupB { get; set; }
	public Boolean DiscardBackupC { get; set; }
	public int EventNumber { get; set; }
	public string EventTitle { get; set; }
	public string ExchangeTime { get; set; }
	public int HeatNumber { get; set; }
	public Boolean IsDisqualified { get; set; }
	public Boolean IsExhibition { get; set; }
	public Boolean IsManualTime { get; set; }
	public Boolean IsNoShow { get; set; }
	public Boolean IsPromotedBackup { get; set; }
	public Boolean IsRelayEvent { get; set; }
	public Boolean IsRelayExchange { get; set; }
	public Boolean IsTurnedOff { get; set; }
	public int LaneNumber { get; set; }
	/// <summary>
	/// Length and place each appear as both an int and a string. Each is set separately, and
	/// nothing here keeps the pair equal.
	/// </summary>
	public int Length { get; set; }
	public string LengthString { get; set; }
	public string MeetTitle { get; set; }
	public string OfficialTime { get; set; }
	public string OriginalPadTime { get; set; }
	public string PadToBackupDifference { get; set; }
	public int PlaceNumber { get; set; }
	public string PlaceString { get; set; }
	public int RaceNumber { get; set; }
	public string RaceStartTime { get; set; }
	public string RelayStatus { get; set; }
	public Boolean RequiresLongTimes { get; set; }
	public string SessionTitle { get; set; }
	public int SortValue { get; set; }
	public string StartReaction { get; set; }
	public string StartType { get; set; }
	public string SubtractiveTime { get; set; }
	public string TeamAbbrev { get; set; }
	}
