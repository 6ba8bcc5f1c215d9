/*
 * Carries a screen dock position as a protobuf message whose constructor stamps
 * MessageType.WindowSize; ScreenDockPosition, tag 1, is its only field.
 */
namespace LanviTia.VirtualMeets.Common
{
    using ProtoBuf;

    [ProtoContract]
    public class WindowSizeMessage : MessageBase
    {
        private ScreenDockPosition _screenDockPosition;

        public WindowSizeMessage()
        {
            this.MessageType = MessageType.WindowSize;
        }

        [ProtoMember(1)]
        public ScreenDockPosition ScreenDockPosition
        {
            get => this._screenDockPosition;

            set => this.SetProperty(ref this._screenDockPosition, value);
        }
    }
}
