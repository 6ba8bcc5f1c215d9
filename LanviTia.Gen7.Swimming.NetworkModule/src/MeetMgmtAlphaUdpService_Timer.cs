/*
 * Talks to a meet management program over UDP. Open binds a UdpClient to the port stored by
 * ChangePort and starts a receive loop. The sender of each datagram becomes the reply address, and
 * its bytes go to the base class parser, which calls back into the Save overrides. Results and
 * team scores are republished on the event aggregator, and start lists are written to the database
 * once for each active session. When the reply address changes, or the current event and heat
 * change, start lists are requested again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Prism.Ioc;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.MMConnections.Services;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.Models;

namespace LanviTia.Gen7.Swimming.NetworkModule
{
    internal class MeetMgmtAlphaUdpService_Timer : BaseMeetMgmtAlphaService
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IServiceScopeFactory _serviceScopeFactory;
        /// <summary>
        /// Sender of the most recent datagram; Write sends its replies here.
        /// </summary>
        private IPEndPoint _lastReceiveAddress;
        private UdpClient _listener;
        /// <summary>
        /// Loop flag for ReceiveTask; Open sets it and Close clears it.
        /// </summary>
        private bool _running;
        private int _udpPortNumber;

        public MeetMgmtAlphaUdpService_Timer(
            IEventAggregator eventAggregator,
            IServiceScopeFactory serviceScopeFactory,
            ILogger<MeetMgmtAlphaUdpService_Timer> logger) : base(logger)
        {
            _serviceScopeFactory = serviceScopeFactory;
            _eventAggregator = eventAggregator;
            // The subscription runs on a background thread and keeps a strong reference to this
            // object, so it stays alive until Dispose unsubscribes it.
            _eventHeatChangedSubscription = _eventAggregator.GetEvent<CurrentEventHeatChangedEvent>().Subscribe(EventHeatChanged, ThreadOption.BackgroundThread, true);
        }

        public IPEndPoint LastReceiveAddress
        {
            get { return _lastReceiveAddress; }
            set
            {
                // Only a first or changed sender triggers requests, so repeated datagrams from the
                // same endpoint do not request start lists again.
                if (_lastReceiveAddress == null || !_lastReceiveAddress.Equals(value))
                {
                    _lastReceiveAddress = value;

                    var systemController = ContainerLocator.Current.Resolve<IServerSystemController>();
                    // Courses are numbered from 1 to CourseCount inclusive. For example, with 2
                    // courses, each active course that has both a current event and a current heat
                    // gets one start list request.
                    for (int i = 1; i <= systemController.CourseCount; i++)
                    {
                        var course = systemController.GetControllerForCourse(i);
                        if (course != null && course.IsActive == true)
                        {
                            var evnt = course.CurrentEvent;
                            if (evnt != null)
                            {
                                var heat = course.CurrentHeat;
                                if (heat != null)
                                {
                                    RequestStartList(evnt.EventNumber, heat.HeatNumber);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only records the port; it takes effect at the next Open, which binds a new UdpClient to
        /// it.
        /// </summary>
        public override Task<bool> ChangePort(int port, bool reopen = false)
        {
            return Task.Run(() =>
            {
                _udpPortNumber = port;
                return true;
            });
        }

        public override Task<bool> Close()
        {
            return Task.Run(() =>
            {
                try
                {
                    // Clears the loop flag before closing the socket so ReceiveTask stops looping.
                    _running = false;
                    _listener?.Close();
                    _logger.LogInformation(@"Close: SUCCESS");
                    this.IsOpen = false;
                    return true;
                }
                catch (Exception ex)
                {
                    _logger.LogInformation(@"Close: ERROR " + ex.Message);
                    this.IsOpen = false;
                    return false;
                }
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing is needed because the subscription was made with a strong
                // reference to this object.
                _eventAggregator.GetEvent<CurrentEventHeatChangedEvent>().Unsubscribe(_eventHeatChangedSubscription);
                _eventHeatChangedSubscription?.Dispose();

                _listener?.Close();
                _listener?.Dispose();
                _listener = null;
            }
        }

        protected void EventHeatChanged(CurrentEventHeatChangeEventInfo obj)
        {
            RequestStartList(obj.EventNumber, obj.HeatNumber);
        }

        private IEnumerable<ActiveSessionInfo> GetActiveSessions()
        {
            var serverSystemController = ContainerLocator.Current.Resolve<IServerSystemController>();
            return serverSystemController.GetActiveSessions().ToList();
        }

        public override Task<bool> Open()
        {
            return Task.Run(() =>
            {
                try
                {
                    // Binds to the port last given to ChangePort. If none was given, the field is
                    // 0 and the system picks a free port.
                    _listener = new UdpClient(_udpPortNumber);
                    _listener.EnableBroadcast = true;
                    _listener.DontFragment = false;

                    _running = true;
                    // The receive loop runs on its own task, so Open returns without waiting for
                    // data.
                    _ = Task.Run(ReceiveTask);
                    _logger.LogInformation(@"Open: SUCCESS");
                    this.IsOpen = true;
                    return true;
                }
                catch (Exception ex)
                {
                    _logger.LogInformation(@"Open: ERROR " + ex.Message);
                    this.IsOpen = false;
                    return false;
                }
            });
        }

        private async Task ReceiveTask()
        {
            while (_running)
            {
                // LastReceiveAddress is set before parsing, so any reply written while parsing
                // goes back to this sender.
                var recv = await _listener.ReceiveAsync().ConfigureAwait(false);
                LastReceiveAddress = recv.RemoteEndPoint;
                ParseData(recv.Buffer);
            }
        }

        protected override void SaveCompleteResults(MeetMgmtEventResults results)
        {
            _eventAggregator.GetEvent<CompleteResultsUpdatedEvent>().Publish(new CompleteResultsUpdatedEventInfo(results));
        }

        /// <summary>
        /// For each active session, this blocks on the async database update for that session's
        /// course. A failure is logged and the loop moves on to the next session. A fresh scope
        /// gives the database service its own lifetime for this call.
        /// </summary>
        protected override void SaveStartList(Common.DatabaseModels.StartList convertedStartList)
        {
            using (var scope = _serviceScopeFactory.CreateScope())
            {
                var context = scope.ServiceProvider.GetRequiredService<TimerSwimmingContextFunctionsService>();
                var activeSessions = GetActiveSessions();
                // Each ActiveSessionInfo deconstructs into a client id and a course id; only the
                // course id is used.
                foreach (var (clientId, courseId) in activeSessions)
                {
                    UpdateStartListInfo updateStartListInfo = new UpdateStartListInfo(courseId, convertedStartList);
                    try
                    {
                        context.UpdateStartListAsync(updateStartListInfo).GetAwaiter().GetResult();
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, @"SaveStartList: ERROR " + ex.Message);
                    }
                }
            }
        }

        protected override void SaveTeamScores(MeetMgmtTeamScores scores)
        {
            _eventAggregator.GetEvent<TeamScoresUpdatedEvent>().Publish(new TeamScoresUpdatedEventInfo(scores));
        }

        protected override void Write(string text)
        {
            // ASCII encoding turns any character outside 0–127 into '?'.
            byte[] byteMessage = System.Text.Encoding.ASCII.GetBytes(text);
            // Nothing is sent until a datagram has arrived, because until then there is no address
            // to reply to.
            if (LastReceiveAddress != null)
            {
                _listener.Send(byteMessage, byteMessage.Length, LastReceiveAddress);
            }
        }
    }
}
