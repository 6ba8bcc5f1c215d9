/*
 * Prism pub-sub event whose payload is a record wrapping one JudgesAward.
 */
using Prism.Events;
using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.Gen7.Diving.WpfCommon.PubSubEvents
{
	public record SelectedJustChangedEventArgs(JudgesAward JudgesAward);

	public class SelectedJudgeChangedEvent : PubSubEvent<SelectedJustChangedEventArgs>
	{
	}
}
