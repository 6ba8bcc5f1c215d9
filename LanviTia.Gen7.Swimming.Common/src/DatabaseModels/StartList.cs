/*
 * Carries what is shown for one heat's start list: event number and title, heat number, the lane
 * entries and two optional record times, linked to a session through SessionId. Each setter goes
 * through ModelBase.SetProperty.
 */
using System;
using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    public class StartList : ModelBase
    {
        private int _eventNumber;
        private string _eventTitle;
        private int _heatNumber;
        private List<StartListLane> _lanes;
        private TimeSpan? _recordTime1;
        private TimeSpan? _recordTime2;
        private int _sessionId;

        public StartList()
        {
            // The 10 is only an initial capacity: the list starts empty and can hold any number of
            // lanes, and setting Lanes later replaces it outright.
            Lanes = new List<StartListLane>(10);
        }

        public int EventNumber
        {
            get => _eventNumber;
            set => SetProperty(ref _eventNumber, value);
        }

        public string EventTitle
        {
            get => _eventTitle;
            set => SetProperty(ref _eventTitle, value);
        }

        public int HeatNumber
        {
            get => _heatNumber;
            set => SetProperty(ref _heatNumber, value);
        }

        public List<StartListLane> Lanes
        {
            get => _lanes;
            set => SetProperty(ref _lanes, value);
        }

        public TimeSpan? RecordTime1
        {
            get => _recordTime1;
            set => SetProperty(ref _recordTime1, value);
        }

        public TimeSpan? RecordTime2
        {
            get => _recordTime2;
            set => SetProperty(ref _recordTime2, value);
        }

        public int SessionId
        {
            get => _sessionId;
            set => SetProperty(ref _sessionId, value);
        }
    }
}
