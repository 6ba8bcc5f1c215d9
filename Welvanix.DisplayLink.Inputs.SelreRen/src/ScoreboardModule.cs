/*
 * Models one scoreboard module as 31 digit records plus two flags, with every digit's Value
 * starting at 0x0F. The module reports Updated when any of its digits has its own Updated flag
 * set.
 */
namespace Welvanix.DisplayLink.Inputs.SelreRen
{
    internal struct ScoreboardDigit
    {
        public int  Value;
        public bool DecPoint;
        public bool SegmentMapped;
        public bool Updated;

    }

    internal sealed class ScoreboardModule
    {
        public bool               Univ   { get; set; }
        public bool               Horn   { get; set; }
        public ScoreboardDigit [] ModuleData { get; set; }

        public ScoreboardModule()
        {
            ModuleData = new ScoreboardDigit[31];
            for (int i = 0; i < ModuleData.Length; ++i)
            {
                ModuleData[i]       = new ScoreboardDigit();
                // Array elements of a struct type are variables, so this sets the field in the
                // array itself rather than on a copy.
                ModuleData[i].Value = 0x0F;
            }

        }

        public bool Updated
        {
            get 
            {
                // The scan stops at the first flagged digit, and nothing here clears the flags.
                for (int i = 0; i < ModuleData.Length; ++i)
                {
                   if (ModuleData[i].Updated) return true; 
                }
                return false;
            }
        }
    }
}
