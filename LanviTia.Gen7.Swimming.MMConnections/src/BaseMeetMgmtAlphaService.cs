/*
 * Decodes a byte stream from a meet management link into start lists, complete event results and
 * team scores, and builds the request strings that ask for them. Derived classes own the
 * transport: they implement Open, Close, ChangePort and Write, feed received bytes to ParseData,
 * and receive decoded objects through the Save methods. ParseData is a byte-at-a-time state
 * machine whose fields persist between calls, so a packet may arrive split across several reads. A
 * carriage return starts a packet, the character at buffer index 3 picks the format, and 0x04 or a
 * fixed length ends it and hands the buffered text to a parser that reads fixed-width fields at
 * fixed offsets.
 */
using System;
using System.Globalization;
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using Microsoft.Extensions.Logging;
using Prism.Events;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.MMConnections.Services
{
    public abstract class BaseMeetMgmtAlphaService : IDisposable
    {
        /// <summary>
        /// Selected by the type character at buffer index 3: '1' start list, '2' heat result, '3'
        /// to '5' old team scores, '6' complete results, '7' to '9' team scores; any other
        /// character leaves None.
        /// </summary>
        private enum MeetManDataFormat
        {
            None,
            StartList,
            HeatResult,
            OldTeamScores,
            CompleteResults,
            TeamScores
        }

        #region Fields
        /// <summary>
        /// Count of bytes received since the opening carriage return, starting at 1, so it equals
        /// the buffer index the next non-terminating byte will land at.
        /// </summary>
        private int _currentPosition;
        protected SubscriptionToken _eventHeatChangedSubscription;
        /// <summary>
        /// Reset to None at each carriage return and set once the byte at position 3 arrives.
        /// </summary>
        private MeetManDataFormat _incomingMmDataFormat;
        /// <summary>
        /// False between packets, when every byte except a carriage return is dropped.
        /// </summary>
        private bool _inPacket;
        /// <summary>
        /// Set by RequestStartList to the event and heat it last sent.
        /// </summary>
        private int _lastRequestedEventNumber;
        private int _lastRequestedHeatNumber;
        protected ILogger<BaseMeetMgmtAlphaService> _logger;
        #endregion

        /// <summary>
        ///     Abstracts
        /// </summary>
        public abstract Task<bool> ChangePort(int port, bool reopen = false);

        /// <summary>
        /// Write receives the 0x02 ... 0x04 framed strings built by the Request methods; the Save
        /// methods are called synchronously from ParseData once a packet is decoded.
        /// </summary>
        public abstract Task<bool> Close();
        public abstract Task<bool> Open();
        protected abstract void SaveCompleteResults(MeetMgmtEventResults results);
        protected abstract void SaveStartList(StartList startList);
        protected abstract void SaveTeamScores(MeetMgmtTeamScores scores);
        protected abstract void Write(string data);

        #region Constructor

        /// <summary>
        /// Replaced with a new builder at every carriage return, so index 0 always holds that
        /// carriage return and the parsers' fixed offsets line up.
        /// </summary>
        private StringBuilder _incomingData = new StringBuilder();

        protected BaseMeetMgmtAlphaService(ILogger<BaseMeetMgmtAlphaService> logger)
        {
            _logger = logger;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Only RequestStartList consults this flag; the other two request methods write
        /// regardless.
        /// </summary>
        public bool IsOpen { get; set; }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            // Standard dispose pattern: derived classes release their resources by overriding
            // Dispose(bool), and finalization is suppressed afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion

        #region Private Methods
        private void ParseCompleteResults()
        {
            var incomingData = _incomingData.ToString();
            // The buffer holds a 38-character header, then 70-character result lines, then the
            // terminating byte, hence the 39. A buffer of length 249 gives (249 - 39) / 70 = 3
            // lines starting at 38, 108 and 178; a trailing partial line is dropped by integer
            // division.
            var numberLines = (incomingData.Length - 39) / 70;
            // Round letter at index 4, through-heat in indices 5 and 6 (0 when not numeric), title
            // in indices 8 to 37.
            MeetMgmtEventResults er = new MeetMgmtEventResults
            {
                ThroughHeat = Int32.TryParse(StringHelpers.SafeSubString(incomingData, 5, 2), out var throughHeat) ? throughHeat : 0,
                Title = StringHelpers.SafeSubString(incomingData, 8, 30).Trim(),
                EventRound = incomingData[4] switch
                {
                    'P' => EventRound.Prelims,
                    'S' => EventRound.Semis,
                    'F' => EventRound.Finals,
                    _ => EventRound.None
                }
            };
            for (var i = 0; i < numberLines; i++)
            {
                // Field widths 3, 20, 20, 2, 16 and 9 add up to the 70-character line; each field
                // is trimmed and passed positionally.
                MeetMgmtEventResultsLine erLine = new MeetMgmtEventResultsLine(StringHelpers.SafeSubString(incomingData, 38 + i * 70, 3).Trim(),
                    StringHelpers.SafeSubString(incomingData, 38 + i * 70 + 3, 20).Trim(), StringHelpers.SafeSubString(incomingData, 38 + i * 70 + 23, 20).Trim(),
                    StringHelpers.SafeSubString(incomingData, 38 + i * 70 + 43, 2).Trim(), StringHelpers.SafeSubString(incomingData, 38 + i * 70 + 45, 16).Trim(),
                    StringHelpers.SafeSubString(incomingData, 38 + i * 70 + 61, 9).Trim());
                er.ResultLines.Add(erLine);
            }
            SaveCompleteResults(er);
        }

        /// <summary>
        /// Can be called with any chunking of the stream; state carries over between calls, and
        /// several packets in one array are handled in turn.
        /// </summary>
        protected void ParseData(byte[] data)
        {
            for (var i = 0; i < data.Length; i++)
            {
                var inData = data[i];

                if (_inPacket)
                {
                    // The position is checked before the byte is appended, so a start list or heat
                    // result ends after 500 data bytes (buffer length 502 with the closing byte)
                    // and old team scores after 357 (length 359). Complete results and team scores
                    // end only on 0x04.
                    if ((_incomingMmDataFormat == MeetManDataFormat.StartList || _incomingMmDataFormat == MeetManDataFormat.HeatResult) && _currentPosition == 501 ||
                        _incomingMmDataFormat == MeetManDataFormat.OldTeamScores && _currentPosition == 358 || inData == 0x04)
                    {
                        // The closing byte is kept in the buffer, which is why line counts
                        // subtract 39 rather than 38.
                        _incomingData.Append(Convert.ToChar(inData));
                        // Cleared before parsing, so the state is already back to waiting for a
                        // carriage return if a parser throws.
                        _inPacket = false;
                        switch (_incomingMmDataFormat)
                        {
                            // An unrecognised type character gets no parser; the buffer is simply
                            // replaced at the next carriage return.
                            case MeetManDataFormat.None:
                                break;
                            case MeetManDataFormat.StartList:
                                ParseStartList();
                                break;
                            case MeetManDataFormat.HeatResult:
                                ParseHeatResults();
                                break;
                            case MeetManDataFormat.OldTeamScores:
                                ParseOldTeamScores();
                                break;
                            case MeetManDataFormat.CompleteResults:
                                ParseCompleteResults();
                                break;
                            case MeetManDataFormat.TeamScores:
                                ParseTeamScores();
                                break;
                        }
                    }
                    else
                    {
                        _incomingData.Append(Convert.ToChar(inData));

                        // Position 3 is buffer index 3, after the carriage return at 0 and the
                        // bytes at 1 and 2.
                        if (_currentPosition == 3)
                        {
                            switch (Convert.ToChar(inData))
                            {
                                case '1':
                                    _incomingMmDataFormat = MeetManDataFormat.StartList;
                                    break;
                                case '2':
                                    _incomingMmDataFormat = MeetManDataFormat.HeatResult;
                                    break;
                                case '3':
                                case '4':
                                case '5':
                                    _incomingMmDataFormat = MeetManDataFormat.OldTeamScores;
                                    break;
                                case '6':
                                    _incomingMmDataFormat = MeetManDataFormat.CompleteResults;
                                    break;
                                case '7':
                                case '8':
                                case '9':
                                    _incomingMmDataFormat = MeetManDataFormat.TeamScores;
                                    break;
                            }
                        }

                        // Advanced only for bytes that do not end the packet.
                        _currentPosition++;
                    }
                }
                else
                {
                    // A carriage return inside a packet does not restart it; it is stored as
                    // ordinary data.
                    if (inData == 0x0d)
                    {
                        _inPacket = true;
                        _currentPosition = 1;
                        _incomingMmDataFormat = MeetManDataFormat.None;
                        _incomingData = new StringBuilder();
                        _incomingData.Append(Convert.ToChar(inData));
                    }
                }
            }
        }

        private void ParseHeatResults()
        {
        }

        private void ParseOldTeamScores()
        {
        }

        private void ParseStartList()
        {
            var data = _incomingData.ToString();

            // Event number from indices 496 to 498 and heat from 499 to 501; if either is not
            // numeric after trimming, no start list is saved.
            if (!int.TryParse(StringHelpers.SafeSubString(data, 496, 3).Trim(), out var eventNumber) ||
                !int.TryParse(StringHelpers.SafeSubString(data, 499, 3).Trim(), out var heatNumber))
            {
                return;
            }
            // The doubled braces keep a literal {0} in the message string, followed by the event
            // and heat.
            _logger.LogInformationWithCallerName($"{{0}} {eventNumber} {heatNumber}");


            StartList sl = new StartList
            {
                EventNumber = eventNumber,
                HeatNumber = heatNumber,
                EventTitle = StringHelpers.SafeSubString(data, 8, 30).Trim()
            };

            // Both times are parsed at tenths resolution and stay unset when blank or unparseable.
            var recordTime = StringHelpers.SafeSubString(data, 98, 9).Trim();
            if (!string.IsNullOrEmpty(recordTime) && TimeSpanFormatter.StringToTimeSpan(recordTime, TimingResolution.Tenths, out TimeSpan ts))
            {
                sl.RecordTime1 = ts;
            }

            var qualTime = StringHelpers.SafeSubString(data, 107, 9).Trim();
            if (!string.IsNullOrEmpty(qualTime) && TimeSpanFormatter.StringToTimeSpan(qualTime, TimingResolution.Tenths, out TimeSpan futureTime))
            {
                sl.RecordTime2 = futureTime;
            }

            // Ten lanes in 38-character blocks from index 116: lane i + 1 has its name at 117 +
            // 38i (20 characters) and team at 137 + 38i (5 characters), so lane 10 reads name 459
            // to 478 and team 479 to 483.
            for (var i = 0; i < 10; i++)
            {
                // "Doe, Jane" gives LastName "Doe" and FirstName "Jane"; a name with no comma all
                // goes into LastName. When nothing matches, both groups yield empty strings.
                var nameRegexPattern = "(?<LastName>[\\w-.&' ]*\\w),?\\s*(?<FirstName>[\\w-. ]*)\\s*";
                var nameRegex = new Regex(nameRegexPattern, RegexOptions.Compiled);
                var nameMatch = nameRegex.Match(StringHelpers.SafeSubString(data, 116 + 38 * i + 1, 20).Trim());
                StartListLane sll = new StartListLane
                {
                    LaneNumber = i + 1,
                    Team = StringHelpers.SafeSubString(data, 116 + 38 * i + 21, 5).Trim(),
                    LastName = nameMatch.Groups["LastName"].Value.Trim(),
                    FirstName = nameMatch.Groups["FirstName"].Value.Trim()

                };
                // Every lane is added, including empty ones, so the list always has ten entries.
                sl.Lanes.Add(sll);
            }

            SaveStartList(sl);
        }

        private void ParseTeamScores()
        {
            MeetMgmtTeamScores scores = new MeetMgmtTeamScores();
            var incomingData = _incomingData.ToString();
            // The type digit is at index 3; only '7', '8' or '9' route a packet here, so the
            // switch needs no default.
            switch (_incomingData[3])
            {
                case '7':
                    scores.LastReceived = MeetMgmtTeamScoresType.Boys;
                    break;
                case '8':
                    scores.LastReceived = MeetMgmtTeamScoresType.Girls;
                    break;
                case '9':
                    scores.LastReceived = MeetMgmtTeamScoresType.Combined;
                    break;
            }
            // Same framing as complete results but with 38-character lines: length 153 gives (153
            // - 39) / 38 = 3 lines.
            var numberLines = (incomingData.Length - 39) / 38;

            var titleAndEvent = StringHelpers.SafeSubString(incomingData, 8, 30);
            if (titleAndEvent.Contains("THRU EVENT", StringComparison.OrdinalIgnoreCase))
            {
                // For the title "SCORES THRU EVENT 12" the phrase starts at 7, so the number is
                // read from index 17; the four characters " 12 " trim to 12.
                var eventIndex = titleAndEvent.ToUpperInvariant().IndexOf("THRU EVENT", StringComparison.OrdinalIgnoreCase) + 10;
                if (eventIndex >= 0 && Int32.TryParse(StringHelpers.SafeSubString(titleAndEvent, eventIndex, 4).Trim(), out var eventInt))
                {
                    scores.ScoreThru = eventInt;
                }
            }
            for (var i = 0; i < numberLines; i++)
            {
                // Field widths 3, 25, 5 and 5 make up the 38-character line.
                MeetMgmtTeamScoresLine score = new MeetMgmtTeamScoresLine(StringHelpers.SafeSubString(incomingData, 38 + i * 38, 3).Trim(), StringHelpers.SafeSubString(incomingData, 38 + i * 38 + 3, 25).Trim(),
                    StringHelpers.SafeSubString(incomingData, 38 + i * 38 + 28, 5).Trim(), StringHelpers.SafeSubString(incomingData, 38 + i * 38 + 33, 5).Trim());
                // Lines with a blank Name are dropped, so padding lines do not become entries.
                if (!string.IsNullOrWhiteSpace(score.Name))
                {
                    scores.Scores.Add(score);
                }
            }

            SaveTeamScores(scores);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Girls 8, Boys 7, Mixed 9; Both sends the same code as Girls, and any other value sends
        /// 7. The event is padded to three digits, so scoreThru 12 for Girls writes 0x02 "012018"
        /// 0x04.
        /// </summary>
        public void RequestAllTeamScores(int scoreThru, Gender gender)
        {
            var ch = gender switch
            {
                Gender.Girls => 8,
                Gender.Boys => 7,
                Gender.Mixed => 9,
                Gender.Both => 8,
                _ => 7
            };
            var str = string.Format(CultureInfo.InvariantCulture, "\x02{0:000}01{1}\x04", scoreThru, ch);
            Write(str);
        }

        /// <summary>
        /// Any round other than Prelims or Semis, None included, requests 'F'. Event 5 prelims
        /// writes 0x02 "005 P6" 0x04.
        /// </summary>
        public void RequestCompleteResults(int eventNumber, EventRound round)
        {
            var ch = round switch
            {
                EventRound.Prelims => 'P',
                EventRound.Semis => 'S',
                _ => 'F'
            };
            var str = string.Format(CultureInfo.InvariantCulture, "\x02{0:000} {1}6\x04", eventNumber, ch);
            Write(str);
        }

        /// <summary>
        /// Does nothing when the link is closed or when the event or heat is below 1; the log entry
        /// is written before the range check.
        /// </summary>
        protected void RequestStartList(int eventNumber, int heatNumber)
        {
            if (!IsOpen)
            {
                return;
            }

            _logger.LogInformationWithCallerName($"{{0}} {eventNumber} {heatNumber}");

            if (eventNumber < 1 || heatNumber < 1)
            {
                return;
            }

            // Event 7 heat 3 writes 0x02 "007031" 0x04. The zero-padding sets only a minimum
            // width, so an event above 999 or a heat above 99 prints extra digits and lengthens
            // the request.
            var str = string.Format(CultureInfo.InvariantCulture, "\x02{0:000}{1:00}1\x04", eventNumber, heatNumber);
            _lastRequestedEventNumber = eventNumber;
            _lastRequestedHeatNumber = heatNumber;
            Write(str);
        }

        #endregion
    }
}
