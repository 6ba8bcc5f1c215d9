/*
 * Pairs a text with an interface message; both come from the constructor and can be replaced
 * later.
 */
namespace LanviTia.Gen7.Swimming.HardwareModule.Models
{
    public class ScoreboardSimulatorMessage
    {
        public ScoreboardSimulatorMessage(string text, IInterfaceMessage data)
        {
            this.Text = text;
            this.Data = data;
        }
        public IInterfaceMessage Data { get; set; }
        public string Text { get; set; }
    }
}
