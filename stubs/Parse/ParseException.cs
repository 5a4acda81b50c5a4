// Stand-in for the Parse SDK (outside library): ParseException and its error codes.
using System;

namespace Parse
{
    public class ParseException : Exception
    {
        /// <summary>
        /// Only seven codes are defined here; the SDK's enum has many more, such as
        /// ConnectionFailed.
        /// </summary>
        public enum ErrorCode
        {
            ObjectNotFound = 101,
            ScriptFailed = 141,
            UsernameMissing = 200,
            PasswordMissing = 201,
            UsernameTaken = 202,
            EmailTaken = 203,
            LinkedIdMissing = 250
        }

        public ParseException(ErrorCode code, string message, Exception cause = null)
            : base(message, cause)
        {
            Code = code;
        }

        public ErrorCode Code { get; private set; }
    }
}
