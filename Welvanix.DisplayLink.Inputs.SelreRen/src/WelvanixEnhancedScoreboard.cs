/*
 * Decodes a serial scoreboard feed into per-module digit state and renders parts of that state as
 * display strings. Bytes arrive through the port's DataReceived event, or through a polling thread
 * under Mono, and go to ReceiveBytes. ReceiveBytes descrambles each byte with RemapByte, frames
 * the bytes into checksummed packets and passes each accepted packet, byte by byte, to
 * ParseEnhancedByte. That parser writes digit values and flags into the EnhancedScoreboard board
 * data and collects command bytes. GetDataItem later reads the same board data and picks a
 * formatter from the template item's format and options. The receive fields carry state from one
 * call to the next, so bytes must be fed in arrival order.
 */
namespace Welvanix.DisplayLink.Inputs.SelreRen
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using Welvanix.DisplayLink.Interfaces.DataInput;
    using Welvanix.DisplayLink.Interfaces.Inputs;

    /// <summary>
    /// Owns the serial port and the decoded board state; Dispose releases the port.
    /// </summary>
    internal class WelvanixEnhancedScoreboard : IDisposable
    {
        /// <summary>
        /// Holds 32 scramble keys, one for each value of the low five bits of a header byte; the
        /// constructor fills it once and RemapByte reads it.
        /// </summary>
        private readonly uint[] _mappings;

        /// <summary>
        /// Each of these four 64-character hex constants is parsed by the constructor as eight
        /// 32-bit words. Their slots in the key table follow the concatenation order there, not
        /// their numbering.
        /// </summary>
        private const string DigitMapping1 = "178C9A44414B16BC351AE48C30EA2D3839F009BCBC7F3AE4DECACED82AA0D794";
        private const string DigitMapping2 = "F37C65B454BD061AC3E2161EEBB26E8EEC95883E5CAB118EF3D7D3ACC6DA3754";
        private const string DigitMapping3 = "FB0805F6E18DC550B61F577EC4FAEF9C9395C310EF23508067C46C28843F4A36";
        private const string DigitMapping4 = "7A02E6B088BA6B4EA63D2E4463E1780A574169B4D0258F42023E04D0D0D19CF6";

        private SerialPort incPort;
        /// <summary>
        /// Board data indexed as BoardData[module].ModuleData[digit]; only ParseEnhancedByte writes
        /// it, and the Get* formatters read it.
        /// </summary>
        private EnhancedScoreboard scbd;

        /// <summary>
        /// True only when the constructor's OpenPort call succeeded; later OpenPort or ClosePort
        /// calls leave it unchanged.
        /// </summary>
        public bool PortOpen { get; private set; }

        /// <summary>
        /// Set by ParseEnhancedByte when the next header byte closes a command that starts with
        /// 0x05; null until then, and returned as is for the HIDDEN_SPORT code.
        /// </summary>
        private string CurrentSport;

        #region Receive state variables

        /// <summary>
        /// Buffer for the header byte and data bytes of the packet being received. A length byte is
        /// at most 0xFF, so the header plus the data always fits in the 256 slots.
        /// </summary>
        private readonly byte[] incomingData = new byte[256];
        /// <summary>
        /// Raw bytes that follow a digit number of 0x1F, kept until the next header byte ends the
        /// command.
        /// </summary>
        private readonly List<byte> currentCommandData = new List<byte>();

        /// <summary>
        /// Module chosen by the low five bits of the last header byte; 0x1F means no board data is
        /// written.
        /// </summary>
        private int currentModule;
        /// <summary>
        /// Alternates between expecting a digit-number byte (true) and a digit-value byte (false).
        /// </summary>
        private bool dataByte1;
        private int currentDigit;
        /// <summary>
        /// True from a digit number of 0x1F until the next header byte.
        /// </summary>
        private bool inCommand;
        private int cmdCount;

        // for serial i/f packets
        private bool inPacket;
        /// <summary>
        /// Next free slot in incomingData; reset to 0 at each packet start.
        /// </summary>
        private int incomingWritePtr;
        /// <summary>
        /// Byte-wide running sum of the header, length and data bytes; it wraps on overflow, and
        /// only its low seven bits are compared.
        /// </summary>
        private byte calculatedChecksum;
        /// <summary>
        /// Set after a header byte so that the next byte is taken as the data length.
        /// </summary>
        private bool waitingOnLength;
        /// <summary>
        /// Counts the data bytes of the current packet; once it passes the expected count, the
        /// current byte is the checksum.
        /// </summary>
        private int dataCount;
        private int expecetdDataCount;
        /// <summary>
        /// Next buffered byte to hand to ParseEnhancedByte.
        /// </summary>
        private int incomingReadPtr;

        /// <summary>
        /// Key picked by the last header byte.
        /// </summary>
        private uint _mapper;
        /// <summary>
        /// Position within the current scrambled run; zero means the next byte is the length.
        /// </summary>
        private int _mappingCount;
        /// <summary>
        /// Odd header bytes select right rotation and even ones select left rotation.
        /// </summary>
        private bool _isOdd;
        /// <summary>
        /// Descrambled length byte, used as the rotation step for the bytes that follow.
        /// </summary>
        private uint _mapLength;

        #endregion


        /// <summary>
        /// Builds the key table, sets the port to 115200 baud, 8 data bits, no parity and one stop
        /// bit, and opens it only when the name is acceptable.
        /// </summary>
        public WelvanixEnhancedScoreboard(string portName)
        {

            this._mappings = new uint[32];
            // The key string is DigitMapping2, 1, 4 and 3 in that order: 256 hex characters, or 32
            // words of eight characters each.
            var combinedMapping = string.Concat(WelvanixEnhancedScoreboard.DigitMapping2, WelvanixEnhancedScoreboard.DigitMapping1);

            combinedMapping += WelvanixEnhancedScoreboard.DigitMapping4;
            combinedMapping += WelvanixEnhancedScoreboard.DigitMapping3;

            // Words 0–15, from DigitMapping2 and DigitMapping1, fill the odd slots 1, 3, …, 31;
            // for example, characters 8–15 go to slot 3.
            for (var i = 0; i < 16; i++)
            {
                var newUint = uint.Parse(combinedMapping.Substring(i * 8, 8), System.Globalization.NumberStyles.HexNumber);
                this._mappings[i*2+1] = newUint;
            }
            // Words 16–31, from DigitMapping4 and DigitMapping3 and starting at character 128,
            // fill the even slots 0, 2, …, 30.
            for (var i = 0; i < 16; i++)
            {
                var newUint = uint.Parse(combinedMapping.Substring((i * 8)+(16*8), 8), System.Globalization.NumberStyles.HexNumber);
                this._mappings[i * 2] = newUint;
            }
            this.incPort = new SerialPort();
            this.scbd = new EnhancedScoreboard();



            this.incPort.BaudRate = 115200;
            this.incPort.DataBits = 8;
            this.incPort.Parity = Parity.None;
            this.incPort.StopBits = StopBits.One;
            // The handler is attached even when the name is rejected; it returns at once while the
            // port is closed.
            this.incPort.DataReceived += DataRcvd;

            // Only names starting with "COM" (case-sensitive), or "/dev/" as SerialPort.GetPortNames
            // lists ports on Unix, are tried. Otherwise the object exists with PortOpen false and the
            // port is never opened.
            if ((portName == null) || (string.IsNullOrEmpty(portName)) || (!portName.StartsWith("COM", StringComparison.Ordinal) && !portName.StartsWith("/dev/", StringComparison.Ordinal)))
            {
                PortOpen = false;
                return;
            }

            this.incPort.PortName = portName;

            // A failed open still leaves a usable object, with PortOpen false.
            PortOpen = OpenPort();
        }

        public int TimerNumber { get; set; }

        #region IDisposable Implementation
        /// <summary>
        /// Disposes the port and tells the runtime to skip the finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the explicit Dispose path releases the port; the finalizer path does nothing.
        /// </summary>
        private void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                this.incPort.Dispose();

            }

        }

        ~WelvanixEnhancedScoreboard()
        {
            Dispose(false);
        }
        #endregion


        /// <summary>
        /// Opens the port and writes a fixed four-byte sequence. Any exception from opening or
        /// writing gives false instead of propagating, including the exception SerialPort throws
        /// when it is already open.
        /// </summary>
        public bool OpenPort()
        {
            try
            {
                this.incPort.Open();
                var commandstring = new byte[] { 0x80, 0x1F, 0x0F, 0x02 };

                this.incPort.Write(commandstring, 0, commandstring.Length);

                // Mono never raises DataReceived, so there a background thread polls the port.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    // The background flag lets the process exit while this thread is still
                    // polling.
                    new Thread(this.PollPort) { IsBackground = true }.Start();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        /// <summary>
        /// Checks the port every 10 ms while it is open and calls the same handler as the event,
        /// passing null event args; DataRcvd never reads them.
        /// </summary>
        private void PollPort()
        {
            try
            {
                while (this.incPort.IsOpen)
                {
                    if (this.incPort.BytesToRead > 0)
                    {
                        this.DataRcvd(this.incPort, null);
                    }
                    else
                    {
                        Thread.Sleep(10);
                    }
                }
            }
            catch (Exception)
            {
                // The port was closed or disposed between the checks.
            }
        }

        /// <summary>
        /// Closes the port and returns false instead of throwing on failure; PortOpen keeps its
        /// value.
        /// </summary>
        public bool ClosePort()
        {
            try
            {
                this.incPort.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Returns the text for one template item. The module comes from index when it is given,
        /// otherwise from the template. Formats not listed in the switch throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string GetDataItem(int sourceToUse, string code, int? index, string options, int? repeatOffset, TemplateDataItem tdi)
        {
            int module = index ?? tdi.Module;
            var offset = repeatOffset ?? 0;
            var startDigit = tdi.StartDigit;
            var digitCount = tdi.DigitCount;
            var decimalPointPosition = tdi.DecimalPointPosition;

            switch (tdi.Format)
            {
                case TemplateDataFormat.Number:
                case TemplateDataFormat.ColonSeparatedNumber:
                    // Options of any other type fall through to plain digit reading.
                    if (tdi.Options is ExtraDataOtpions)
                    {
                        if ((tdi.Options as ExtraDataOtpions).RepeatPattern != null && (tdi.Options as ExtraDataOtpions).RepeatPattern.RepeatMode != RepeatMode.None)
                        {
                            var pattern = (tdi.Options as ExtraDataOtpions).RepeatPattern;
                            // Only Varying repeats produce text; any other mode except None
                            // returns an empty string.
                            if (pattern.RepeatMode == RepeatMode.Varying)
                            {
                                if ((tdi.Options as ExtraDataOtpions).IsPackedData)
                                {
                                    // Packed data reads the raw value of one digit, using
                                    // repeatOffset as the digit index, and keeps DigitCount bits
                                    // starting at bit StartDigit. For example, value 45 (101101)
                                    // with StartDigit 2 and DigitCount 3 gives 45 >> 2 = 11, then
                                    // 11 & 7 = 3.
                                    var raw = GetDigitRaw(module, repeatOffset.GetValueOrDefault());
                                    raw = raw >> tdi.StartDigit;
                                    raw = raw & ((int)Math.Pow(2, tdi.DigitCount) - 1);

                                    return raw.ToString();
                                }
                                // Each repetition moves the start by DigitOffset digits; for
                                // example, start 4, offset 2 and repeatOffset 3 read from digit
                                // 10.
                                offset = pattern.DigitOffset ?? 0;
                                return GetDigits(module, startDigit + (offset * repeatOffset.GetValueOrDefault()), digitCount, -1, -1);
                            }
                            return string.Empty;
                        }

                        // The prefix is added only when at least one digit is non-blank.
                        if (!string.IsNullOrEmpty((tdi.Options as ExtraDataOtpions).PrefixText))
                        {
                            var digits = GetDigits(module, startDigit, digitCount, -1, -1);
                            if(string.IsNullOrEmpty(digits))
                            {
                                return string.Empty;
                            }
                            return (tdi.Options as ExtraDataOtpions).PrefixText + digits;
                        }

                        if ((tdi.Options as ExtraDataOtpions).IsScoreType)
                        {
                            return GetScoreDigits(module, startDigit, digitCount);
                        }

                        if ((tdi.Options as ExtraDataOtpions).IsSetScoreType)
                        {
                            return GetSetScoreDigits(module, startDigit, digitCount);
                        }



                        return GetDigits(module, startDigit, digitCount, -1, -1);
                    }
                    return GetDigits(module, startDigit, digitCount, -1, -1);
                case TemplateDataFormat.DecimalPointNumber:
                    return GetDigits(module, startDigit, digitCount, decimalPointPosition, -1);
                case TemplateDataFormat.ColonNumber:
                    // Digit 13 of module 1 tells which timeout is running: '1' for home and '2'
                    // for guest; the other side's time comes back empty.
                    if (code.Contains("HomeTimeoutTime"))
                    {
                        if (GetDigit(1, 13) != '1')
                        {
                            return string.Empty;
                        }
                        return GetTime(module, startDigit, digitCount);

                    }
                    if (code.Contains("GuestTimeoutTime"))
                    {
                        if (GetDigit(1, 13) != '2')
                        {
                            return string.Empty;
                        }
                        return GetTime(module, startDigit, digitCount);
                    }
                    return GetTime(module, startDigit, digitCount);
                case TemplateDataFormat.PlainNumber:
                    // Only the HIDDEN_SPORT code yields a value for this format.
                    if (code.Contains("HIDDEN_SPORT"))
                    {
                        return CurrentSport;
                    }
                    return string.Empty;
                case TemplateDataFormat.Text:
                    return string.Empty;
                case TemplateDataFormat.StringFromCharacter:
                    return GetCharacterString(module, startDigit, digitCount, tdi);
                // Uses the same bit extraction as packed repeat data, with the digit index taken
                // from repeatOffset, or 0 when it is null.
                case TemplateDataFormat.RawDigitsNumber:
                    {
                        var raw = GetDigitRaw(module, repeatOffset.GetValueOrDefault());

                        raw = raw >> tdi.StartDigit;
                        raw = raw & ((int) Math.Pow(2, tdi.DigitCount) - 1);

                        return raw.ToString();
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }

        }

        /// <summary>
        /// Reads numDigits characters and puts '-' after the first two. For example, digits
        /// '2','5','1' give "25-1", and two digits give "25-". Out-of-range requests and all-blank
        /// results return empty.
        /// </summary>
        private string GetSetScoreDigits(int module, int startDigit, int numDigits)
        {
            // Same bounds rule as GetDigits: a start plus count above 30, or a module above 31, is
            // rejected.
            if ((module > 31) || ((startDigit + numDigits) > 30))
            {
                return string.Empty;
            }

            int thisModule;
            // On a Univ module, digits above 3 are read from module 0.
            if ((this.scbd.BoardData[module].Univ) && (startDigit > 3))
            {
                thisModule = 0;
            }
            else
            {
                thisModule = module;
            }

            var outstr = new StringBuilder();
            var digit = startDigit;
            for (var i = startDigit; i < startDigit + numDigits; i++)
            {
                outstr.Append(GetDigit(thisModule, digit));
                digit++;
                if (digit == startDigit+2)
                {
                    outstr.Append('-');
                }
            }

            // When every digit is blank, trimming leaves only the hyphen, which is reported as no
            // score.
            if (outstr.ToString().Trim() == "-")
            {
                return string.Empty;
            }
            return outstr.ToString().Trim();
        }

        /// <summary>
        /// Reads all bytes currently buffered and passes them on; returns at once when the port is
        /// closed.
        /// </summary>
        private void DataRcvd(object sender, SerialDataReceivedEventArgs e)

        {
            if (!incPort.IsOpen) return;
            var data = new byte[incPort.BytesToRead];

            this.incPort.Read(data, 0, data.Length);

            this.ReceiveBytes(data);
        }

        /// <summary>
        /// Descrambles, frames and parses the bytes as they were read from the port.
        /// </summary>
        internal void ReceiveBytes(byte[] data)
        {
            for (var i = 0; i < data.Length; i++)
            {
                var originalData = data[i];

                // the scoreboard uses a simplistic encryption scheme. Perform the de-scramble on the incoming data.
                var scrambledData = this.RemapByte(originalData);

                // Inside a packet, a byte with the high bit set drops the packet and starts a new
                // one. Otherwise the byte is data until the count is passed, and after that it is
                // the checksum.
                if (this.inPacket)
                {
                    if ((scrambledData & 0x80) != 0)
                    {
                        this.incomingWritePtr = 0;
                        this.incomingData[this.incomingWritePtr++] = scrambledData;
                        this.calculatedChecksum = scrambledData;
                        this.inPacket = false;
                        this.waitingOnLength = true;
                    }
                    else
                    {
                        this.dataCount++;

                        // Example with descrambled values: header 0x85, length 2, data 0x01 and
                        // 0x30. The sum 0x85+0x02+0x01+0x30 = 0xB8, masked to 0x38, must equal the
                        // third byte after the length.
                        if (this.dataCount > this.expecetdDataCount)
                        {
                            this.calculatedChecksum &= 0x7f;

                            if (this.calculatedChecksum == scrambledData)
                            {

                                // The buffer starts with the header byte, so parsing begins by
                                // selecting the module.
                                while (this.incomingReadPtr != this.incomingWritePtr)
                                {
                                    this.ParseEnhancedByte(this.incomingData[this.incomingReadPtr++]);
                                }

                            }
                            else
                            {
                                // A checksum mismatch discards the whole packet.
                                this.incomingWritePtr = this.incomingReadPtr = 0;
                            }

                            this.inPacket = false;
                            this.waitingOnLength = false;
                        }
                        else
                        {
                            this.incomingData[this.incomingWritePtr++] = scrambledData;
                            this.calculatedChecksum += scrambledData;
                        }
                    }
                }
                else if (this.waitingOnLength)
                {
                    // The length byte is added to the checksum but is not stored in the buffer.
                    this.waitingOnLength = false;
                    this.inPacket = true;

                    this.expecetdDataCount = scrambledData;
                    this.calculatedChecksum += scrambledData;
                    this.dataCount = 0;
                }
                else if ((scrambledData & 0x80) != 0)
                {
                    // Outside a packet, bytes without the high bit are ignored until a header byte
                    // arrives.
                    this.incomingWritePtr = this.incomingReadPtr = 0;

                    this.incomingData[this.incomingWritePtr++] = scrambledData;
                    // RemapByte returns header bytes unchanged, so this equals scrambledData.
                    this.calculatedChecksum = originalData;
                    this.waitingOnLength = true;
                }
            }
        }

        /// <summary>
        /// Descrambles one byte. A byte above 0x7F passes through unchanged, resets the run, and
        /// picks the key from its low five bits and the rotation direction from its low bit. The
        /// next byte is XORed with the key's low seven bits and becomes the length. Each later byte
        /// n is XORed with the low seven bits of the key rotated by length × n.
        /// </summary>
        private byte RemapByte(byte src)
        {
            if (src > 0x7F)
            {
                this._mappingCount = 0;
                this._mapper = this._mappings[(src & 0x1F)];
                this._isOdd = (src % 2 == 1);
                return src;
            }

            if (this._mappingCount == 0)
            {
                this._mapLength = (src ^ (this._mapper & 0x7F));
                this._mappingCount++;
                return (byte)this._mapLength;
            }

            byte mapped;

            if (this._isOdd)
            {
                // With length 3, the first data byte uses a rotation of 3 and the second a
                // rotation of 6; rotations wrap modulo 32.
                mapped = this._mapper.RotateRight((int)(this._mapLength * this._mappingCount)).GetLowest7F();
            }
            else
            {
                mapped = this._mapper.RotateLeft((int)(this._mapLength * this._mappingCount)).GetLowest7F();
            }

            // Both operands are at most 0x7F, so a descrambled data byte always keeps its high bit
            // clear.
            var dest = (byte)(src ^ mapped);

            this._mappingCount++;
            return dest;


        }

        /// <summary>
        /// Decodes the descrambled stream. A header byte selects a module and sets its Univ (0x40)
        /// and Horn (0x20) flags. Bytes then come in pairs: a digit number with decimal-point
        /// (0x40) and segment-mapped (0x20) flags, then a seven-bit value. Digit number 0x1F
        /// switches to collecting command bytes until the next header byte.
        /// </summary>
        private void ParseEnhancedByte(byte inc)
        {
            if ((inc & 0x80) == 0x80)
            {
                // A header byte closes any pending command; when the command's first byte is 0x05,
                // its second byte sets the sport, with 0x15 or 0x1B meaning WaterPolo.
                if (this.inCommand && currentCommandData.Any() && currentCommandData[0] == 0x05)
                {
                    if (currentCommandData[1] == 0x15 || currentCommandData[1] == 0x1B)
                    {
                        CurrentSport = "WaterPolo";
                    }
                    else
                    {
                        CurrentSport = "Other";
                    }
                }

                this.currentModule = inc & 0x1F;
                
                // Module 0x1F carries no board data, so its flags are not stored.
                if (this.currentModule != 0x1f)
                {
                    this.scbd.BoardData[this.currentModule].Univ = (inc & 0x40) == 0x40;
                    this.scbd.BoardData[this.currentModule].Horn = (inc & 0x20) == 0x20;
                }

                this.dataByte1 = true;
                this.inCommand = false;
                return;
            }

            // if not a command, its either the module or digit number or digit data
            if (!this.inCommand)
            {
                if (this.dataByte1)
                {
                    this.currentDigit = inc & 0x1F;

                    if ((this.currentModule != 0x1f) && (this.currentDigit != 0x1f))
                    {
                        this.scbd.BoardData[this.currentModule].ModuleData[this.currentDigit].DecPoint = (inc & 0x40) == 0x40;
                        this.scbd.BoardData[this.currentModule].ModuleData[this.currentDigit].SegmentMapped = (inc & 0x20) == 0x20;
                    }

                    this.dataByte1 = false;

                    // A digit number of 0x1F starts a new command and clears the bytes of the
                    // previous one.
                    if (this.currentDigit == 0x1F)
                    {
                        this.inCommand = true;
                        currentCommandData.Clear();

                    }
                }
                else
                {
                    // Values are seven bits wide, so they range from 0 to 127.
                    if ((this.currentModule != 0x1F) && (this.currentDigit != 0x1f))
                    {
                        this.scbd.BoardData[this.currentModule].ModuleData[this.currentDigit].Value = inc & 0x7F;
                    }

                    this.dataByte1 = true;
                }

                return;
            }

            // if a command, capture the RAW data for later parsing
            if (this.inCommand)
            {
                currentCommandData.Add(inc);
            }
        }




        /// <summary>
        /// Zero means an unlit digit and becomes a space; any other value is used as a character
        /// code.
        /// </summary>
        private static char DataToChar(int data, bool spec)
        {
            if (data == 0)
            {
                return ' ';
            }

            return (char)data;
        }

        private char GetDigit(int module, int digit)
        {
            return WelvanixEnhancedScoreboard.DataToChar(this.scbd.BoardData[module].ModuleData[digit].Value, false);
        }

        /// <summary>
        /// Returns the value as received, from 0 to 127, without mapping zero to a space.
        /// </summary>
        public int GetDigitRaw(int module, int digit)
        {
            return this.scbd.BoardData[module].ModuleData[digit].Value;
        }

        private bool DecPointLit(int module, int digit)
        {
            return this.scbd.BoardData[module].ModuleData[digit].DecPoint;
        }


        /// <summary>
        /// Builds a time string from count digits. With four digits, a colon goes before the third
        /// digit when the module is 0, or when that digit's point is lit and the digit before it is
        /// non-blank, as in "12:34". With three digits, a lit point on the second digit gives
        /// "1:23". In other cases, a lit point on the first or second digit adds '.' after that
        /// digit.
        /// </summary>
        private string GetTime(int module, int startdigit, int count)
        {

            if (module > 0x1f)
            {
                return string.Empty;
            }

            int thisModule;

            var outstr = new StringBuilder();

            // Univ modules always take their digits from module 0, but decimal points are still
            // read from the requested module.
            if (this.scbd.BoardData[module].Univ)
            {
                thisModule = 0;
            }
            else
            {
                thisModule = module;
            }

            for (var i = startdigit; i < startdigit + count; i++)
            {
                if ((count == 4) && (i == (startdigit + 2)))
                {
                    if ((module == 0) || this.DecPointLit(module, i) && (this.GetDigit(thisModule, i - 1) != ' '))
                    {
                        outstr.Append(':');

                    }
                    outstr.Append(this.GetDigit(thisModule, i));
                }
                else if ((count == 3) && (i == (startdigit + 1)) && (this.DecPointLit(module, i)))
                {
                    outstr.Append(':');
                    outstr.Append(this.GetDigit(thisModule, i));

                }
                else if ((i == (startdigit + 1)) && (this.DecPointLit(module, i)))
                {
                    outstr.Append(this.GetDigit(thisModule, i));
                    outstr.Append('.');

                }
                else if ((i == (startdigit)) && (this.DecPointLit(module, i)))
                {
                    outstr.Append(this.GetDigit(thisModule, i));
                    outstr.Append('.');
                }
                else
                {
                    outstr.Append(this.GetDigit(thisModule, i));
                }
            }
            // Trimming drops blank digits at either end.
            return outstr.ToString().Trim();
        }


        /// <summary>
        /// Reads digits like GetDigits, without decimal points. It then prefixes '1' when the first
        /// two digits of the requested module both have their points lit, so "23" becomes "123".
        /// </summary>
        private string GetScoreDigits(int module, int startDigit, int numDigits)
        {
            if ((module > 31) || ((startDigit + numDigits) > 30))
            {
                return string.Empty;
            }

            int thisModule;
            if ((this.scbd.BoardData[module].Univ) && (startDigit > 3))
            {
                thisModule = 0;
            }
            else
            {
                thisModule = module;
            }

            var outstr = new StringBuilder();
            var digit = startDigit;
            for (var i = startDigit; i < startDigit + numDigits; i++)
            {
                // For modules 25–30 read from digit 0, positions 0 and 2 are skipped without
                // advancing digit; so start 0 with count 4 yields only digits 0 and 1.
                if ((thisModule >= 25) && (thisModule <= 30) && (startDigit == 0))
                {
                    switch (i)
                    {
                        case 0: continue;
                        case 2: continue;
                    }
                }

                outstr.Append(GetDigit(thisModule, digit));
                digit++;

            }

            if (outstr.ToString().Trim() == ".")
            {
                return string.Empty;
            }

            // These flags come from the requested module even when the digits were read from
            // module 0.
            if (this.scbd.BoardData[module].ModuleData[startDigit].DecPoint && this.scbd.BoardData[module].ModuleData[startDigit + 1]
                    .DecPoint)
            {
                outstr.Insert(0, "1");
            }
            return outstr.ToString().Trim();
        }

        /// <summary>
        /// Joins numDigits characters from startDigit. It adds ':' before the digit at colonPos and
        /// '.' after the digit at decPointPos when that digit's point is lit; -1 turns either mark
        /// off. A module above 31, or a range ending past digit 30, returns empty.
        /// </summary>
        private string GetDigits(int module, int startDigit, int numDigits, int decPointPos, int colonPos)
        {
            if ((module > 31) || ((startDigit + numDigits) > 30))
            {
                return string.Empty;
            }

            int thisModule;
            if ((this.scbd.BoardData[module].Univ) && (startDigit > 3))
            {
                thisModule = 0;
            }
            else
            {
                thisModule = module;
            }


            var outstr = new StringBuilder();
            var digit = startDigit;
            for (var i = startDigit; i < startDigit + numDigits; i++)
            {
                // The colon check runs before the skip below, so a colon can still be added at a
                // skipped position.
                if ((colonPos >= 0) && (i == colonPos) && DecPointLit(module, digit))
                {
                    outstr.Append(':');
                }
                if ((thisModule >= 25) && (thisModule <= 30) && (startDigit == 0))
                {
                    switch (i)
                    {
                        case 0: continue;
                        case 2: continue;
                    }
                }
                outstr.Append(GetDigit(thisModule, digit));
                // For example, start 0, digits '1','2','5', decPointPos 1 and a lit point on digit
                // 1 give "12.5".
                if ((decPointPos >= 0) && (i == decPointPos) && DecPointLit(module, digit))
                {
                    outstr.Append('.');
                }
                digit++;
            }

            // A lone point left by blank digits counts as no value.
            if (outstr.ToString().Trim() == ".")
            {
                return string.Empty;
            }

            return outstr.ToString().Trim();
        }


        /// <summary>
        /// Turns a segment-mapped digit into repeated TrueCharacter marks. The seven-bit value,
        /// shifted left with the decimal point as bit 0, forms an eight-bit pattern that is read in
        /// pairs from the top. Each selected pair with any bit set adds one mark.
        /// </summary>
        private string GetCharacterString(int module, int digit, int count, TemplateDataItem tdi)
        {

            if (!scbd.BoardData[module].ModuleData[digit].SegmentMapped)
            {
                return string.Empty;
            }
            var opts = tdi.Options as ExtraDataOtpions;

            if (opts != null)
            {
                var outstr = new StringBuilder();
                var trueChar = opts.TrueCharacter;
                var startSegment = opts.StartingSegment ?? 0;
                var segmentCount = opts.SegmentCount;

                var allSegments = this.scbd.BoardData[module].ModuleData[digit].Value;
                allSegments = allSegments << 1;
                allSegments |= (this.scbd.BoardData[module].ModuleData[digit].DecPoint) ? 1 : 0;


                for (var i = startSegment; i < startSegment + segmentCount; i++)
                {
                    // The masks are 0xC0, 0x30, 0x0C and 0x03 for i = 0–3, and 0 after that. For
                    // example, value 0x21 with the point unlit gives 0x42, which marks pairs 0 and
                    // 3.
                    if ((allSegments & (0xc0 >> (i * 2))) != 0)
                    {
                        outstr.Append(trueChar);
                    }
                }


                return outstr.ToString().Trim();
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Bit helpers for RemapByte, plus a hex dump formatter.
    /// </summary>
    public static class ExtensionMethods
    {
        public static uint RotateRight(this uint x, int count)
        {
            count %= 32;
            // C# masks a uint shift count to five bits, so with a count of 0 the shift by 32 acts
            // as 0 and x comes back unchanged.
            return (x >> count) | (x << (32 - count));
        }

        public static uint RotateLeft(this uint x, int count)
        {
            count %= 32;
            return (x << count) | (x >> (32 - count));
        }

        public static byte GetLowest7F(this uint x)
        {
            return (byte)(x & 0x7F);
        }

        /// <summary>
        /// Formats bytes as two-digit uppercase hex separated by spaces, for example "0A 1F"; an
        /// empty list gives an empty string.
        /// </summary>
        public static string ToHexString(this IList<byte> list)
        {
            var sb = new StringBuilder();

            foreach (var b in list)
            {
                sb.AppendFormat("{0:X2} ", b);
            }

            return sb.ToString().Trim();
        }
    }

}
