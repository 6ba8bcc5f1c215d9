/*
 * Holds 32 scoreboard modules of 31 digits each and classifies the board as blanked or not.
 * BlankState asks IsBlanked first, and only when that returns true does it check ShowingTimeOfDay
 * on module 22.
 */
namespace Welvanix.DisplayLink.Inputs.SelreRen
{
    internal enum ScoreboardState
    {
        None,
        Running,
        Reset,
        BlankWithTime,
        TotalBlank,
        NotBlank
    }

    internal sealed class EnhancedScoreboard
    {
        public EnhancedScoreboard()
        {
            BoardData = new ScoreboardModule[32];
            for (int i = 0; i < BoardData.Length; ++i)
            {
                BoardData[i]    = new ScoreboardModule();
            }
        }

        public ScoreboardModule [] BoardData { get; set; }

        /// <summary>
        /// Equals the last valid index of the 32-entry BoardData, as MaxDigit equals the last index
        /// of each module's 31-entry ModuleData.
        /// </summary>
        public const int MaxModule = 31;
        public const int MaxDigit  = 30;

        private bool ShowingTimeOfDay()
        {
            // True only if digits 5 and 6 of module 22 both hold something other than 0x0F, the
            // Value every digit starts with.
            return BoardData[22].ModuleData[5].Value != 0x0F && BoardData[22].ModuleData[6].Value != 0x0F;
        }

        private bool IsBlanked()
        {
            // Module 0 is not checked, and the first of modules 1 to 10 whose digit 1 differs from
            // 0x0F ends the scan with false.
            for (int i = 1; i <= 10; ++i)
            {
                if (BoardData[i].ModuleData[1].Value != 0x0F)
                {
                    return false;
                }
            }

            return true;
        }

        public ScoreboardState BlankState()
        {
            if (IsBlanked())
            {
                if (ShowingTimeOfDay()) return ScoreboardState.BlankWithTime;

                return ScoreboardState.TotalBlank;

            }

            return ScoreboardState.NotBlank;
        }

    }
}
