using System;

namespace LanviTia.Gen7.Swimming.Common.Exceptions
{
    /// <summary>
    /// A database row looked up by id does not exist.
    /// </summary>
    public class RecordNotFoundException : Exception
    {
        public RecordNotFoundException(string message)
            : base(message)
        {
        }
    }
}
