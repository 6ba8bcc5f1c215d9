/*
 * Exception that carries a message plus an optional sender name and e-mail address, which are set
 * after construction and are null otherwise.
 */
using System;

namespace LanviTia.Gen7.Swimming.Common.Exceptions
{
    public class FeedbackException : Exception
    {
        #region Constructors

        public FeedbackException(string message)
            : base(message)
        {
        }

        #endregion Constructors

        #region Properties

        public string EmailAddress { get; set; }

        public string Name { get; set; }

        #endregion Properties
    }
}
