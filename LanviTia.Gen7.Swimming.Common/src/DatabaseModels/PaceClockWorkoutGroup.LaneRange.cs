using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using LanviTia.CommonData.Attributes;
using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    /// <summary>
    /// The group's lanes as a person types and reads them in the pace clock program: numbers and
    /// ranges ("1-3,5" is lanes 1, 2, 3 and 5). Text that does not give lanes is a validation error
    /// on ReadableLaneNumberString (so IsValid is false) and leaves LaneNumbersString as it was.
    /// </summary>
    public partial class PaceClockWorkoutGroup
    {
        private string _enteredLaneNumbersString;

        /// <summary>
        /// The lanes with runs of three or more written as ranges ("1-3,5"); while the entered text
        /// has an error, that text is shown as entered. Setting it parses the text.
        /// </summary>
        [EntityExclusion]
        [JsonIgnore]
        public string ReadableLaneNumberString
        {
            get => ErrorsContainer.GetErrors(nameof(ReadableLaneNumberString)).Any()
                ? _enteredLaneNumbersString
                : FormatRange(LaneNumbers);
            set
            {
                ParseRangeString(value);
                RaisePropertyChanged(nameof(ReadableLaneNumberString));
            }
        }

        /// <summary>
        /// Reads lanes given as numbers and ranges separated by commas ("1-3, 5"). Valid text sets
        /// the lanes, in order and without repeats; empty text, a piece that is no lane number or a
        /// range whose end is below its start sets the error instead.
        /// </summary>
        public void ParseRangeString(string rangeString)
        {
            _enteredLaneNumbersString = rangeString;
            ErrorsContainer.ClearErrors(nameof(ReadableLaneNumberString));

            var lanes = new SortedSet<int>();
            var pieces = (rangeString ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            foreach (var piece in pieces)
            {
                var ends = piece.Split('-', StringSplitOptions.TrimEntries);
                if (ends.Length > 2
                    || !int.TryParse(ends[0], out var first)
                    || !int.TryParse(ends[^1], out var last)
                    || first < 1
                    || last < first)
                {
                    SetLaneError($"\"{piece}\" is not a lane or a range of lanes");
                    return;
                }

                for (var lane = first; lane <= last; lane++)
                {
                    lanes.Add(lane);
                }
            }

            if (lanes.Count == 0)
            {
                SetLaneError("Enter at least one lane");
                return;
            }

            LaneNumbers = lanes.ToList();
        }

        private void SetLaneError(string message)
        {
            ErrorsContainer.SetErrors(nameof(ReadableLaneNumberString), new List<ValidationResult> { new ValidationResult(message) });
        }

        private static string FormatRange(IList<int> lanes)
        {
            var parts = new List<string>();
            for (var i = 0; i < lanes.Count;)
            {
                var end = i;
                while (end + 1 < lanes.Count && lanes[end + 1] == lanes[end] + 1)
                {
                    end++;
                }

                if (end - i >= 2)
                {
                    parts.Add($"{lanes[i]}-{lanes[end]}");
                }
                else
                {
                    for (var j = i; j <= end; j++)
                    {
                        parts.Add(lanes[j].ToString());
                    }
                }

                i = end + 1;
            }

            return string.Join(",", parts);
        }
    }
}
