/*
 * Defines the keyboard shortcuts used for timing control. Single-chord gestures cover arming,
 * resetting, starting and heat or event navigation. Two-key sequences pair a command letter or
 * symbol with a following lane digit. The static constructor fills the key tables before any
 * gesture property reads them.
 */
using LanviTia.KeySequenceLibrary;
using System.Windows.Input;

namespace LanviTia.Gen7.Swimming.WpfCommon.Helpers {
    public static class KeyGestures
    {
        /// <summary>
        /// One second, shared by every two-key sequence gesture below.
        /// </summary>
        public static readonly TimeSpan SequenceTimeout;
        public static readonly Key[] NumericKeys;
        /// <summary>
        /// F1 through F12, twelve keys in order; this table is not part of LaneKeys.
        /// </summary>
        public static readonly Key[] FunctionKeys;
        public static readonly Key[] NumPadKeys;
        public static readonly Key[] LaneKeys;

        /// <summary>
        /// The key tables the gestures read: a lane is picked with a digit key of the main row or
        /// of the number pad (0 for lane zero), within the key sequence library's default of one
        /// second after the lead key.
        /// </summary>
        static KeyGestures()
        {
            SequenceTimeout = TimeSpan.FromSeconds(1);
            NumericKeys = [Key.D0, Key.D1, Key.D2, Key.D3, Key.D4, Key.D5, Key.D6, Key.D7, Key.D8, Key.D9];
            FunctionKeys = [Key.F1, Key.F2, Key.F3, Key.F4, Key.F5, Key.F6, Key.F7, Key.F8, Key.F9, Key.F10, Key.F11, Key.F12];
            NumPadKeys = [Key.NumPad0, Key.NumPad1, Key.NumPad2, Key.NumPad3, Key.NumPad4, Key.NumPad5, Key.NumPad6, Key.NumPad7, Key.NumPad8, Key.NumPad9];
            // Twenty keys: D0–D9 at indices 0–9, then NumPad0–NumPad9 at indices 10–19. This lets
            // either digit row supply the lane in every sequence gesture.
            LaneKeys = [.. NumericKeys, .. NumPadKeys];
        }

        /// <summary>
        /// Each of these is an expression-bodied property, so every read builds a new gesture
        /// object. Two reads are never the same instance.
        /// </summary>
        public static KeySequenceGesture DisqualifyGesture => new KeySequenceGesture(LaneKeys, Key.D, "D, Num", SequenceTimeout);
        public static KeyGesture FinishArmAllGesture => new KeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl + Shift + F");
        public static KeyGesture SplitArmAllGesture => new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl + Shift + S");
        public static KeySequenceGesture FinishArmGesture => new KeySequenceGesture(LaneKeys, Key.F, "F, Num", SequenceTimeout);
        public static KeyGesture ManualStartGesture => new KeyGesture(Key.Space, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl + Shift + Space");
        public static KeySequenceGesture MinusTouchAlphaGesture => new KeySequenceGesture(LaneKeys, Key.M, "M, Num", SequenceTimeout);
        /// <summary>
        /// OemMinus is the main-row minus and Subtract the number-pad minus. Both show "-, Num", so
        /// two gestures share one display text; M is the letter alternative.
        /// </summary>
        public static KeySequenceGesture MinusTouchOemMinusGesture => new KeySequenceGesture(LaneKeys, Key.OemMinus, "-, Num", SequenceTimeout);
        public static KeySequenceGesture MinusTouchSubtractGesture => new KeySequenceGesture(LaneKeys, Key.Subtract, "-, Num", SequenceTimeout);
        /// <summary>
        /// F5 alone moves to the next heat and Ctrl+F5 to the next event; F4 mirrors this for
        /// previous.
        /// </summary>
        public static KeyGesture NextEventNavigationGesture => new KeyGesture(Key.F5, ModifierKeys.Control, "Ctrl + F5");
        public static KeyGesture NextHeatNavigationGesture => new KeyGesture(Key.F5, ModifierKeys.None, "F5");
        /// <summary>
        /// As with minus, Add (number pad) and OemPlus (main row) share "+, Num", with P as the
        /// letter alternative.
        /// </summary>
        public static KeySequenceGesture PlusTouchAddGesture => new KeySequenceGesture(LaneKeys, Key.Add, "+, Num", SequenceTimeout);
        public static KeySequenceGesture PlusTouchAlphaGesture => new KeySequenceGesture(LaneKeys, Key.P, "P, Num", SequenceTimeout);
        public static KeySequenceGesture PlusTouchOemPlusGesture => new KeySequenceGesture(LaneKeys, Key.OemPlus, "+, Num", SequenceTimeout);
        public static KeyGesture PrevEventNavigationGesture => new KeyGesture(Key.F4, ModifierKeys.Control, "Ctrl + F4");
        public static KeyGesture PrevHeatNavigationGesture => new KeyGesture(Key.F4, ModifierKeys.None, "F4");
        public static KeyGesture ResetGesture => new KeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl + Shift + R");
        public static KeyGesture ScoreboardClearLanesGesture => new KeyGesture(Key.Delete, ModifierKeys.Control, "Ctrl + Delete");
        public static KeySequenceGesture SplitArmGesture => new KeySequenceGesture(LaneKeys, Key.S, "S, Num", SequenceTimeout);
        public static KeySequenceGesture ToggleLaneGesture => new KeySequenceGesture(LaneKeys, Key.L, "L, Num", SequenceTimeout);
    }
}
