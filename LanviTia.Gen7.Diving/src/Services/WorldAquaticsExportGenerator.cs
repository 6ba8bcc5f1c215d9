/*
 * Builds a World Aquatics results XML from a diving meet and lets the user save it.
 * GenerateWorldAquaticsExport walks the meet's completed events in start-time order. It reloads
 * each one through a repository resolved from the container, with its divers, dives, awards,
 * judges and teams, and fills both a timetable entry and a full event record. GetEventCode,
 * GetRscCode and GetDiveHeight turn event and dive settings into the export's codes. SaveFileAs
 * then asks for a path, serializes the whole diving object with XmlSerializer and passes the file
 * to OpenXml, which opens it in its associated program.
 */
using System;
using System.Linq;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.WpfHelpers.Data;
using diving = LanviTia.Gen7.Diving.Common.Models.diving;
using Prism.DryIoc;
using Prism.Ioc;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace LanviTia.Gen7.Diving.Services;

public static class WorldAquaticsExportGenerator
{
    #region Methods

    /// <summary>
    /// Entry point. It needs a container that can resolve IGenericRepository&lt;DivingContext&gt;
    /// and IFileDialogService. If the user cancels the save dialog, nothing is written.
    /// </summary>
    public static void GenerateWorldAquaticsExport(IContainerProvider containerProvider, DivingMeet currentMeet)
    {
        // EndDate.Value requires the meet to have an end date; a null throws
        // InvalidOperationException before any event is read.
        var wrldAqt = new diving
        {
            version = 1.0m,
            creator = "Sample Scoreboards Inc",
            website = "www.scoring.example",
            contact = "contact@scoring.example",
            title = currentMeet.Title,
            startdate = currentMeet.StartDate,
            enddate = currentMeet.EndDate.Value,
        };

        var timetable = new List<timeTableEntry>();
        var events = new List<divingEvent1>();

        // The repository is disposed only after SaveFileAs returns, so saving and opening the file
        // happen while it is still open.
        using (var unitOfWork = containerProvider.Resolve<IGenericRepository<DivingContext>>())
        {
            // Only Completed events are exported. Ordering by StartTime gives the timetable and
            // event arrays the same order.
            var fullEvents = currentMeet.Events.Where(e => e.DivingEventStatus == DivingEventStatus.Completed).OrderBy(d => d.StartTime);
            foreach (var evtBasic in fullEvents)
            {
                // The meet's event objects only supply the Id. The full event is reloaded with the
                // listed navigation paths so the divers, dives, awards, teams and officials read
                // below are populated.
                var evt = unitOfWork.GetSingle<DivingEvent>(m => m.Id == evtBasic.Id, "DiversDb.DivesDb.AwardsDb",
                    "JudgePattern.JudgeTypes", "DiversDb.Athlete.Team", "DiversDb.SynchroAthlete.Team",
                    "Referee", "AsstReferee", "PanelJudges");
                var tb = new timeTableEntry
                {
                    gender = evt.EventGender == Gender.Womens ? "F" : "M",
                    phase = evt.EventRound == EventRound.Prelims ? "Preliminaries" : "Finals",
                    group = "Open"
                };
                // StartTime must be set; the timestamp format is, for example, 2024-03-09 14:30.
                tb.timestamp = evt.StartTime.Value.ToString("yyyy-MM-dd HH:mm");
                // The byte casts here and below assume rounds, judges, divers, orders and judge
                // numbers each fit in 0 to 255.
                tb.rounds = (byte) evt.NumberOfRounds;
                tb.judgecount = (byte) evt.JudgePattern.NumberOfJudges;
                // An event exports two panels when it has any panel B rounds, and otherwise one.
                tb.panels = evt.PanelBRounds.Any() ? (byte) 2 : (byte) 1;
                tb.name = GetEventCode(evt);
                // None and the combined springboard (the older Mixed and Other) leave height null,
                // and XmlSerializer then omits it. Any other unlisted board value throws and stops
                // the export. This switch must stay in step with the one on the event record below.
                switch (evt.DivingBoard)
                {
                    case DivingBoard.OneMeter:
                        tb.height = "1M";
                        break;
                    case DivingBoard.ThreeMeter:
                        tb.height = "3M";
                        break;
                    case DivingBoard.Platform:
                        tb.height = "Platform";
                        break;
                    case DivingBoard.None:
                    case DivingBoard.ComboSpringboard:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                timetable.Add(tb);

                // Repeats the timetable fields and adds the diver count, the title and the RSC
                // code. Both records must describe the event the same way.
                var ev1 = new divingEvent1
                {
                    name = GetEventCode(evt),
                    gender = evt.EventGender == Gender.Womens ? "F" : "M",
                    phase = evt.EventRound == EventRound.Prelims ? "Preliminaries" : "Finals",
                    group = "Open",
                    timestamp = evt.StartTime.Value.ToString("yyyy-MM-dd HH:mm"),
                    rounds = (byte) evt.NumberOfRounds,
                    judgecount = (byte) evt.JudgePattern.NumberOfJudges,
                    panels = evt.PanelBRounds.Any() ? (byte) 2 : (byte) 1,
                    divercount = (byte) evt.Divers.Count,
                    panel2rounds = "000000000000",
                    fullname = evt.Title,
                    rsccode = GetRscCode(evt)
                };
                switch (evt.DivingBoard)
                {
                    case DivingBoard.OneMeter:
                        ev1.height = "1M";
                        break;
                    case DivingBoard.ThreeMeter:
                        ev1.height = "3M";
                        break;
                    case DivingBoard.Platform:
                        ev1.height = "Platform";
                        break;
                    case DivingBoard.None:
                    case DivingBoard.ComboSpringboard:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                var judges1 = new List<divingEventJudgesJudgea>();
                foreach (var j in evt.PanelAJudges)
                {
                    judges1.Add(new divingEventJudgesJudgea
                    {
                        n = (byte) j.Number,
                        Value = j.FormattedName + " - "
                    });
                }

                ev1.judges = new divingEventJudges();
                // With no referee or assistant, the null-conditional yields null and the
                // concatenation still exports " - ". Panel A judges carry the same " - " suffix.
                ev1.judges.refereea = evt.Referee?.FormattedName + " - ";
                ev1.judges.assistanta = evt.AsstReferee?.FormattedName + " - ";
                ev1.judges.judgea = judges1.ToArray();

                var dvrList = new List<divingEventDiver>();

                // Competition ranking: ties share a rank and the next distinct score skips ahead.
                // For scores 300, 300 and 280, the first diver differs from the initial 0 and gets
                // rank 1 (next start 2), the second ties and keeps 1 (next start 3), and the third
                // gets 3.
                var iRank = 1;
                var iStartRank = 1;
                var initialScore = default(decimal);
                decimal? lastScore = initialScore;
                var lastDiverId = int.MinValue;

                // Descending order puts divers without a TotalScore after all scored ones. This
                // pass writes CurrentRank onto each diver, so it must run before the output loop
                // below reads it.
                foreach (var diver in evt.Divers.OrderByDescending(d => d.TotalScore))
                {
                    if (diver.TotalScore != lastScore)
                    {
                        lastScore = diver.TotalScore;
                        iRank = iStartRank;
                    }

                    diver.CurrentRank = iRank;
                    if (diver.Id != lastDiverId)
                        iStartRank++;

                    lastDiverId = diver.Id;
                }

                // Divers are written in diving order, not rank order. Their ranks come from the
                // pass above.
                foreach (var diver in evt.Divers.OrderBy(d => d.Order))
                {
                    var dvr = new divingEventDiver
                    {
                        name1 = diver.Athlete.GivenName,
                        surname1 = diver.Athlete.FamilyName,
                        gender1 = evt.EventGender == Gender.Mens ? "M" : "F",
                        nation1 = diver.Athlete.Team.Name,
                        order = (byte) diver.Order.Value,
                        exhibition = "FALSE",
                        score = diver.TotalScore.GetValueOrDefault(),
                        id1 = 0,
                        rank = diver.TotalScore.HasValue ? diver.CurrentRank.ToString() : string.Empty,
                        born1 = (ushort) diver.Athlete.BirthYear
                    };

                    // The second athlete is filled only for synchro events. The Specified flags
                    // tell XmlSerializer to emit id2, teamid and born2; left false for individual
                    // events, those elements are omitted.
                    if (evt.IsSynchro)
                    {
                        dvr.name2 = diver.SynchroAthlete.GivenName;
                        dvr.surname2 = diver.SynchroAthlete.FamilyName;
                        dvr.gender2 = evt.EventGender == Gender.Mens ? "M" : "F";
                        dvr.id2 = 0;
                        dvr.id2Specified = true;
                        dvr.teamid = 0;
                        dvr.teamidSpecified = true;
                        dvr.born2 = (ushort) diver.SynchroAthlete.BirthYear;
                        dvr.born2Specified = true;
                        dvr.nation2 = diver.SynchroAthlete.Team.Name;
                    }

                    var dives1 = new List<divingEventDiverDive>();

                    // Dives are written in their Order, each with its height code from
                    // GetDiveHeight and its judges' awards sorted by judge number.
                    foreach (var dive in diver.Dives.OrderBy(dv => dv.Order))
                    {
                        var div = new divingEventDiverDive
                        {
                            id = dive.DiveNumber,
                            h = GetDiveHeight(dive.TowerLevel)
                        };
                        // Balk and exhibition are written as the strings TRUE or FALSE, not as XML
                        // booleans.
                        div.balk = dive.DiveStatus == DiveStatus.Balked ? "TRUE" : "FALSE";
                        div.dd = dive.DegreeOfDifficulty;
                        div.points = dive.Score.GetValueOrDefault();
                        div.teammemberid = 0;

                        var scores = new List<divingEventDiverDiveJ>();
                        foreach (var judg in dive.FilteredAwards.OrderBy(a => a.JudgeNumber))
                        {
                            var scr = new divingEventDiverDiveJ
                            {
                                n = (byte) judg.JudgeNumber
                            };
                            // A judge with no award exports 0.
                            scr.Value = judg.Award.GetValueOrDefault();
                            scores.Add(scr);
                        }

                        div.scores = scores.ToArray();
                        dives1.Add(div);
                    }

                    dvr.results = dives1.ToArray();
                    dvrList.Add(dvr);
                }

                ev1.divers = dvrList.ToArray();
                events.Add(ev1);
            }

            wrldAqt.timetable = timetable.ToArray();

            wrldAqt.@event = events.ToArray();
            SaveFileAs(containerProvider.Resolve<IFileDialogService>(), wrldAqt, currentMeet.Title);
        }
    }

    /// <summary>
    /// Maps a dive's tower level to the export's height text; SevenMeter becomes 7.5M. Any unlisted
    /// level yields an empty string rather than throwing.
    /// </summary>
    private static string GetDiveHeight(TowerLevel level)
    {
        switch (level)
        {
            case TowerLevel.OneMeter:
                return "1M";
            case TowerLevel.ThreeMeter:
                return "3M";
            case TowerLevel.FiveMeter:
                return "5M";
            case TowerLevel.SevenMeter:
                return "7.5M";
            case TowerLevel.TenMeter:
                return "10M";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Builds the short event code from gender, board, synchro, the fixed O and round. For example,
    /// women's 3 m synchro prelims gives F3SYNOP, and men's platform finals gives M10OF. Every
    /// board other than 1 m and 3 m, including None and the combined springboard, is coded as 10.
    /// </summary>
    private static string GetEventCode(DivingEvent evt)
    {
        var returnValue = new StringBuilder();

        returnValue.Append(evt.EventGender == Gender.Mens ? "M" : "F");

        switch (evt.DivingBoard)
        {
            case DivingBoard.OneMeter:
                returnValue.Append("1");
                break;
            case DivingBoard.ThreeMeter:
                returnValue.Append("3");
                break;
            default:
                returnValue.Append("10");
                break;
        }

        if (evt.IsSynchro)
            returnValue.Append("SYN");

        returnValue.Append("O");

        returnValue.Append(evt.EventRound == EventRound.Prelims ? "P" : "F");

        return returnValue.ToString();
    }

    /// <summary>
    /// Builds a fixed-width code: DIV, a 3-character board field, a 15-character synchro field, a
    /// 4-character round field and the constant 000100--. For example, 3 m synchro finals gives
    /// DIV3M-TEAM2----------FNL-000100--. As in GetEventCode, unlisted boards fall to the 10M
    /// field.
    /// </summary>
    private static string GetRscCode(DivingEvent evt)
    {
        var returnValue = new StringBuilder();

        returnValue.Append("DIV");
        switch (evt.DivingBoard)
        {
            case DivingBoard.OneMeter:
                returnValue.Append("1M-");
                break;
            case DivingBoard.ThreeMeter:
                returnValue.Append("3M-");
                break;
            default:
                returnValue.Append("10M");
                break;
        }

        returnValue.Append(evt.IsSynchro ? "TEAM2----------" : "---------------");

        if (evt.EventRound == EventRound.Prelims)
            returnValue.Append("PREL");
        else
            returnValue.Append("FNL-");

        returnValue.Append("000100--");

        return returnValue.ToString();
    }

    /// <summary>
    /// Opens the saved file through the shell so its associated program handles it. Any failure is
    /// swallowed because the export has already been written.
    /// </summary>
    private static void OpenXml(string fileName)
    {
        try
        {
            var procStartInfo = new ProcessStartInfo(fileName)
            {
                UseShellExecute = true
            };

            Process.Start(procStartInfo);
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// The suggested path is on the desktop, despite the variable name. Spaces and apostrophes are
    /// stripped from the meet title, so Spring Invitational becomes SpringInvitational.xml.
    /// </summary>
    private static void SaveFileAs(IFileDialogService fds, diving export, string currentMeetTitle)
    {
        var documentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        var fileName = currentMeetTitle.Replace(" ", "").Replace("'", "") + ".xml";
        var xFileType = new FileType("XML File", ".xml");
        var r = fds.ShowSaveFileDialog(null, new List<FileType> {xFileType}, xFileType, Path.Combine(documentsFolder, fileName));
        // The file is only written and opened when the dialog returns a valid result. StreamWriter
        // overwrites any existing file at that path.
        if (r.IsValid)
        {
            var xs = new XmlSerializer(typeof(diving));
            using (TextWriter writer = new StreamWriter(r.FileName))
            {
                xs.Serialize(writer, export);
            }
            OpenXml(r.FileName);
        }
    }

    #endregion
}
