/*
 * Generates random sample data in three steps meant to run in order: GetTeams makes teams of
 * randomly named athletes, GetMeetWithoutEvents attaches those teams to a meet dated today, and
 * FillMeetWithSampleEvents adds one event per gender whose divers come from that meet's teams. A
 * meet with no teams therefore gets events with no divers. All three steps draw from one shared
 * static Random, so names and team sizes differ from run to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.Gen7.Diving.Common.FakeData
{
    /// <summary>
    /// Builds the "Sample Meet" a new database starts with (the migrator leaves a meet of that
    /// title behind).
    /// </summary>
    public static class MeetGenerator
    {
        public const string SampleMeetTitle = "Sample Meet";

        /// <summary>
        /// Names are picked at random from these lists with replacement, so two athletes can get
        /// the same full name.
        /// </summary>
        private static readonly string[] GivenNamesGirls = { "Anna", "Beth", "Clara", "Dana", "Emma", "Fay", "Grace", "Hana", "Iris", "Julia" };
        private static readonly string[] GivenNamesBoys = { "Adam", "Ben", "Carl", "David", "Eric", "Finn", "Gus", "Henry", "Ivan", "Jack" };
        private static readonly string[] FamilyNames = { "Adams", "Baker", "Clark", "Davis", "Evans", "Foster", "Green", "Hill", "Irwin", "Jones", "King", "Lewis" };
        private static readonly Random Random = new();

        /// <summary>
        /// teamCount teams, each with lowerAthleteCount to upperAthleteCount athletes (both
        /// included), half girls and half boys.
        /// </summary>
        public static IList<Team> GetTeams(int teamCount, int lowerAthleteCount, int upperAthleteCount)
        {
            var teams = new List<Team>(teamCount);
            for (var i = 0; i < teamCount; i++)
            {
                var team = new Team { Name = $"Team {i + 1}", Abbreviation = $"T{i + 1}" };
                // The upper bound of Random.Next is exclusive, hence the + 1: with 3 and 5 a team
                // gets 3, 4 or 5 athletes. Next throws if lowerAthleteCount is more than
                // upperAthleteCount + 1.
                var count = Random.Next(lowerAthleteCount, upperAthleteCount + 1);
                for (var j = 0; j < count; j++)
                {
                    // Even indexes are girls and odd indexes are boys, so an odd count gives one
                    // more girl: 5 athletes make 3 girls and 2 boys.
                    var isGirl = j % 2 == 0;
                    var givenNames = isGirl ? GivenNamesGirls : GivenNamesBoys;
                    team.Athletes.Add(new Athlete
                    {
                        GivenName = givenNames[Random.Next(givenNames.Length)],
                        FamilyName = FamilyNames[Random.Next(FamilyNames.Length)],
                        Gender = isGirl ? Gender.Girls : Gender.Boys,
                        AthleteStatus = AthleteStatus.Normal,
                        Team = team
                    });
                }
                teams.Add(team);
            }
            return teams;
        }

        public static DivingMeet GetMeetWithoutEvents(IList<Team> teams)
        {
            var meet = new DivingMeet { Title = SampleMeetTitle, StartDate = DateTime.Today, EndDate = DateTime.Today };
            foreach (var team in teams)
            {
                // The back-reference from team to meet is set along with adding the team, so both
                // sides of the link agree.
                team.DivingMeet = meet;
                meet.Teams.Add(team);
            }
            return meet;
        }

        /// <summary>
        /// Adds a girls' and a boys' 1 m event of six rounds with a five-judge panel, entering up
        /// to eight of the meet's athletes of that gender (dive numbers left to be entered).
        /// </summary>
        public static void FillMeetWithSampleEvents(DivingMeet meet)
        {
            // The counter gives the girls' event number 1 and the boys' event number 2.
            var number = 1;
            foreach (var gender in new[] { Gender.Girls, Gender.Boys })
            {
                var divingEvent = new DivingEvent
                {
                    EventNumber = number++,
                    EventGender = gender,
                    EventType = EventType.OneMeter,
                    DivingBoard = DivingBoard.OneMeter,
                    EventRound = EventRound.Finals,
                    NumberOfRounds = 6,
                    JudgePattern = new JudgePattern(),
                    Referee = new Judge(),
                    AsstReferee = new Judge(),
                    DivingMeet = meet
                };
                // Initialize is called before NumberOfJudges is read by the panel loop below.
                divingEvent.JudgePattern.Initialize();
                for (var j = 1; j <= divingEvent.JudgePattern.NumberOfJudges; j++)
                {
                    // Each judge number gets two Judge entries, one on panel A and one on panel B,
                    // so n judges give 2n PanelJudges.
                    divingEvent.PanelJudges.Add(new Judge { Number = j, Panel = "A" });
                    divingEvent.PanelJudges.Add(new Judge { Number = j, Panel = "B" });
                }

                var recvdOrder = 1;
                // Athletes are taken team by team in the order they are stored, so the first eight
                // of the gender are entered and any others in later teams are left out.
                foreach (var athlete in meet.Teams.SelectMany(t => t.Athletes).Where(a => a.Gender == gender).Take(8))
                {
                    // RecvdOrder counts 1, 2, 3 and so on in the order the athletes were taken.
                    var diver = new Diver { Athlete = athlete, DivingEvent = divingEvent, RecvdOrder = recvdOrder++, TimeEntered = DateTime.Now };
                    for (var round = 1; round <= divingEvent.NumberOfRounds; round++)
                    {
                        // One Dive per round, with Order equal to the round number and no dive
                        // number yet.
                        diver.Dives.Add(new Dive(divingEvent.JudgePattern) { Order = round, Diver = diver });
                    }
                    divingEvent.Divers.Add(diver);
                }

                // Ordering runs only after every diver has been added, so all of them are sorted
                // alphabetically by family name.
                divingEvent.SetDiverOrder(DiverOrder.Normal);
                meet.Events.Add(divingEvent);
            }
        }
    }
}
